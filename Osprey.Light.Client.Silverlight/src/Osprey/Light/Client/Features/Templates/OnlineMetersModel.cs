/*
 * Extends a Meter with an IsSelected flag for a list row. The flag raises a property change only
 * when its value actually differs from the stored one.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Features.Templates
{
    public class OnlineMetersModel : Meter
    {
        private bool _isSelected;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    NotifyOfPropertyChange(() => IsSelected);
                }
            }
        }
    }
}
