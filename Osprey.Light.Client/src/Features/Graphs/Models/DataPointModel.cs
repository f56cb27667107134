using Caliburn.Micro;

namespace Osprey.Light.Client.Features.Graphs.Models
{
    /// <summary>
    /// One chart point. YOriginal keeps the value as read; Y is what the chart shows, YOriginal divided by the
    /// axis' unit scaling factor once the series is scaled.
    /// </summary>
    public class DataPointModel<TX, TY> : PropertyChangedBase
    {
        private TY _y;

        public DataPointModel(TX x, TY y)
        {
            X = x;
            YOriginal = y;
            _y = y;
        }

        public TX X { get; }

        public TY YOriginal { get; }

        public TY Y
        {
            get => _y;
            set
            {
                _y = value;
                NotifyOfPropertyChange(nameof(Y));
            }
        }
    }
}
