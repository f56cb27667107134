/*
 * Selectable row holding one username. Both properties raise change notification only when the
 * value actually differs, so setting the same value again raises nothing.
 */
using Caliburn.Micro;

namespace Osprey.Light.Client.Features.Communication
{
    public class UsersModel : PropertyChangedBase
    {
        private bool _isSelected;

        /// <summary>
        /// CanSave in the view model reads this flag; HandleSelectAll sets it on every row at once.
        /// </summary>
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

        private string _username;

        public string Username
        {
            get { return _username; }
            set
            {
                if (_username != value)
                {
                    _username = value;
                    NotifyOfPropertyChange(() => Username);
                }
            }
        }
    }
}
