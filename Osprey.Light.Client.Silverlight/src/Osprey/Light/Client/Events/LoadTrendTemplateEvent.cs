/*
 * Message object carrying a trend template together with a flag that says whether that template is
 * being loaded.
 */
namespace Osprey.Light.Client.Events
{
    using Osprey.Common.DataContracts;

    public class LoadTrendTemplateEvent
    {
        public TrendTemplates TrendTemplate { get; set; }

        public bool IsLoadingTrendTemplate { get; set; }

        public LoadTrendTemplateEvent(TrendTemplates trendTemplate, bool isLoadingTrendTemplate)
        {
            TrendTemplate = trendTemplate;
            IsLoadingTrendTemplate = isLoadingTrendTemplate;
        }
    }
}
