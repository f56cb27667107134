/*
 * Message carrying a trend template and a flag that tells receivers whether it is being loaded.
 */
using Osprey.Common.DataContracts;

namespace Osprey.Light.Client.Events
{
    public class LoadTrendTemplateEvent
    {
        public TrendTemplates TrendTemplate { get; set; }
        public bool IsLoadingTrendTemplate { get; set; }   

        public LoadTrendTemplateEvent(TrendTemplates trendTemplate,bool isLoadingTrendTemplate)
        {
            this.TrendTemplate = trendTemplate;
            IsLoadingTrendTemplate = isLoadingTrendTemplate;
        }
    }
}
