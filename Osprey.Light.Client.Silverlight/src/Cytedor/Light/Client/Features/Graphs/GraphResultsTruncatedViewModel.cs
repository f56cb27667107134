/*
 * View model for a dialog reporting that graph results were truncated. It builds its message from
 * the count passed in and exposes a SurpressDialog flag with change notification. Ok sets
 * IsSuccess before closing.
 */
using Caliburn.Micro;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Features.Graphs
{
    public class GraphResultsTruncatedViewModel : Screen
    {
        private bool _surpressDialog;
        private int _count;

        public GraphResultsTruncatedViewModel(int count)
        {
            _count = count;
            DisplayName = ApplicationStrings.Graphs_DataTruncted_Title;
        }

        public bool IsSuccess { get; set; }

        public string Message
        {
            get
            {
                // At each read, the count is inserted into the localized resource text through
                // string.Format.
                return string.Format(ApplicationStrings.Graphs_DataTruncated_Message, _count);
            }
        }

        public bool SurpressDialog
        {
            get
            {
                return _surpressDialog;
            }
            set
            {
                _surpressDialog = value;
                NotifyOfPropertyChange(() => SurpressDialog);
            }
        }

        public void Ok()
        {
            IsSuccess = true;
            TryClose();
        }
    }
}
