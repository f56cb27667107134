/*
 * Screen that reports the number of truncated graph results in a localized message and holds a
 * suppress flag that raises change notification. Calling Ok sets IsSuccess and then closes the
 * screen.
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
                // The count is formatted into the localized template each time Message is read.
                return string.Format(ApplicationStrings.Graphs_DataTruncated_Message, _count);
            }
        }

        public bool SurpressDialog
        {
            get { return _surpressDialog; }
            set
            {
                _surpressDialog = value;
                NotifyOfPropertyChange(() => SurpressDialog);
            }
        }

        public void Ok()
        {
            // IsSuccess is set before TryClose so code that reacts to the close can read it.
            IsSuccess = true;
            TryClose();
        }
    }
}
