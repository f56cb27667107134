/*
 * Code-behind that builds the instrument users view from its XAML markup.
 */
namespace Osprey.Light.Client.Features.Communication
{
    public partial class GetInstrumentUsersView
    {
        public GetInstrumentUsersView()
        {
            this.InitializeComponent();
        }
    }
}
