/*
 * Holds a graph template's id, name, charts and selection flag, raising change notification for
 * name, charts and selection. SaveTemplate flattens each chart's child nodes into service proxy
 * parameter records and sends the whole template asynchronously. On a successful reply it stores
 * the id the service returns and shows a message. DeleteTemplate asks the service to remove the
 * template by TemplateId. Both methods return at once, and their effects happen only in the
 * success callback.
 */
namespace Osprey.Light.Client.Features.Graphs.Models
{
    using Assets.Resources;
    using Caliburn.Micro;
    using Common.DataContracts;
    using Common.Framework;
    using Common.Services.Silverlight.OspreyLightServiceReference;
    using System.Collections.Generic;
    using ProxyGraphTemplatesServiceClient = Common.Services.Silverlight.OspreyLightServiceReference.GraphTemplatesServiceClient;
    using ProxyGraphTemplate = Common.Services.Silverlight.OspreyLightServiceReference.GraphTemplate;
    using ProxyGraphTemplateChart = Common.Services.Silverlight.OspreyLightServiceReference.GraphTemplateChart;
    using ProxyGraphTemplateChartParameter = Common.Services.Silverlight.OspreyLightServiceReference.GraphTemplateChartParameter;
    using System.ComponentModel;
    using Framework;
    using System;

    public class TemplateModel : PropertyChangedBase
    {
        private int _templateId;
        /// <summary>
        /// Raises no change notification, so bindings do not see the id assigned after a save.
        /// </summary>
        public int TemplateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }

        private string _templateName;
        public string TemplateName
        {
            get { return _templateName; }
            set
            {
                _templateName = value;
                NotifyOfPropertyChange(() => TemplateName);
            }
        }

        private List<ChartModel> _charts = new List<ChartModel>();
        public List<ChartModel> Charts
        {
            get { return _charts; }
            set
            {
                _charts = value;
                NotifyOfPropertyChange(() => Charts);
            }
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        public void SaveTemplate(GraphTemplateType templateType)
        {
            var graphTemplate = new ProxyGraphTemplate();
            graphTemplate.TemplateName = TemplateName;
            graphTemplate.TemplateType = templateType;
            graphTemplate.Charts = new List<ProxyGraphTemplateChart>();
            // Each chart becomes one proxy chart even when it has no children; only its Children
            // become parameters.
            foreach (var chart in Charts)
            {
                var proxyGraphTemplateChart = new ProxyGraphTemplateChart();
                proxyGraphTemplateChart.Params = new List<ProxyGraphTemplateChartParameter>();

                foreach (var chartNode in chart.Children)
                {
                    var proxyGraphTemplateChartParameter = new ProxyGraphTemplateChartParameter();
                    proxyGraphTemplateChartParameter.HarmNumber = Convert.ToDouble(chartNode.CurrentHarmonicValue);
                    proxyGraphTemplateChartParameter.ParamName = chartNode.GraphNode.Name;
                    // Packs four settings into one decimal by place value: TimePeriodChecked adds
                    // 1, BlockPeriodChecked adds 10, the period's enum value is multiplied by 100
                    // and the variable period by 1000. Example: time checked, block unchecked,
                    // enum value 2 and variable period 5 give 1 + 0 + 200 + 5000 = 5201.
                    proxyGraphTemplateChartParameter.TrendPeriod = (chartNode.CurrQueryParms.TimePeriodChecked ? 1 : 0) + (chartNode.CurrQueryParms.BlockPeriodChecked ? 10 : 0) + ((decimal)(100 * (int)chartNode.CurrQueryParms.SelectedPeriod)) + (decimal)(1000 * chartNode.CurrQueryParms.SelectedVariablePeriod);
                    proxyGraphTemplateChart.Params.Add(proxyGraphTemplateChartParameter);
                }
                graphTemplate.Charts.Add(proxyGraphTemplateChart);
            }

            new WebServiceResult<ProxyGraphTemplatesServiceClient, AddTemplateCompletedEventArgs>
                (s => s.AddTemplateAsync(graphTemplate))
            .OnSuccess(e =>
                {
                    // TemplateId and the message change only when EnsureExecuteOK reports success.
                    if (e.EnsureExecuteOK())
                    {
                        TemplateId = e.Result;
                        // Uses the name copied into the proxy at send time, not the property's
                        // value when the reply arrives.
                        TelerikWindowManager.Alert(ApplicationStrings.Information, string.Format("Template '{0}' saved successfully.", graphTemplate.TemplateName), ApplicationStrings.OkButton);
                    }
                }).BeginExecute();
        }

        public void DeleteTemplate()
        {
            new WebServiceResult<ProxyGraphTemplatesServiceClient, AsyncCompletedEventArgs>
                (s => s.RemoveTemplateAsync(TemplateId))
                .OnSuccess(e =>
                {
                    // Leaves TemplateId and the other properties as they were after a successful
                    // removal.
                    if (e.EnsureExecuteOK())
                    {
                        // Reads TemplateName when the reply arrives, so a rename made in between
                        // shows the new name.
                        TelerikWindowManager.Alert(ApplicationStrings.Information, string.Format("Template '{0}' removed successfully.", TemplateName), ApplicationStrings.OkButton);
                    }
                }).BeginExecute();
        }
    }
}
