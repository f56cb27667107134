/*
 * Holds a row count, raising a Caliburn.Micro change notification when Rows is set, and formats
 * that count as a text label.
 */
using Caliburn.Micro;
using System.Linq.Expressions;

namespace Osprey.Light.Client.Features.Meters
{
    public class DownloadSizeModel: PropertyChangedBase
    {
        private int _rows;
        public DownloadSizeModel(int rows)
        {
            _rows = rows;
        }

        public int Rows
        {
            get { return _rows; }
            set
            {
                _rows = value;
                NotifyOfPropertyChange(() => Rows);
            }
        }

        public string RowsDisplay
        {
            get
            {
                // For 250 rows this yields "250 records"; setting Rows notifies only Rows, not
                // this property.
                return string.Format("{0} records", _rows);
            }
        }
    }
}
