/*
 * Holds a named set of charts and saves or deletes it as a graph template through asynchronous web
 * service calls. SaveTemplate flattens each chart's children into template parameters and stores
 * the id the service returns in TemplateId. DeleteTemplate later sends that id back to remove the
 * template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Osprey.Common.DataContracts;
using Osprey.Common.Framework;
using Osprey.Light.Client.Framework;

namespace Osprey.Light.Client.Features.Graphs.Models
{
    public class TemplateModel : Caliburn.Micro.PropertyChangedBase
    {
        List<ChartModel> _charts = new List<ChartModel>();
        private string _templateName;
        private int _templateId;
        private bool _isSelected;

        /// <summary>
        /// Unlike the other properties, this one raises no change notification, including when
        /// SaveTemplate assigns the returned id.
        /// </summary>
        public int TemplateId
        {
            get { return _templateId; }
            set { _templateId = value; }
        }

        public string TemplateName
        {
            get { return _templateName; }
            set
            {
                _templateName = value;
                NotifyOfPropertyChange(() => TemplateName);
            }
        }

        public List<ChartModel> Charts
        {
            get { return _charts; }
            set
            {
                _charts = value;
                NotifyOfPropertyChange(() => Charts);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        /// <summary>
        /// Save the selected template as a new entity.
        /// </summary>
        public void SaveTemplate(GraphTemplateType templateType)
        {
            GraphTemplate template = new GraphTemplate();
            template.TemplateName = TemplateName;
            template.TemplateType = templateType;

            List<GraphTemplateChart> graphTemplateCharts = new List<GraphTemplateChart>();

            foreach (var chart in Charts)
            {
                GraphTemplateChart newChart = new GraphTemplateChart();

                List<GraphTemplateChartParameter> graphTemplateChartParameters = new List<GraphTemplateChartParameter>();

                foreach (var child in chart.Children)
                {
                    GraphTemplateChartParameter parms = new GraphTemplateChartParameter();
                    parms.HarmNumber = Convert.ToDouble(child.CurrentHarmonicValue);
                    parms.ParamName = child.GraphNode.Name;
                    // TrendPeriod packs four settings into one integer: the ones digit for
                    // TimePeriodChecked, tens for BlockPeriodChecked, hundreds for SelectedPeriod,
                    // and thousands and up for SelectedVariablePeriod. With both checks on, a
                    // period that converts to 2 and a variable period of 5, the value is 1 + 10 +
                    // 200 + 5000 = 5211.
                    int val = child.CurrQueryParms.TimePeriodChecked ? 1 : 0;
                    val += child.CurrQueryParms.BlockPeriodChecked ? 10 : 0;
                    parms.TrendPeriod = val + (100 * Convert.ToInt32(child.CurrQueryParms.SelectedPeriod)) +
                                        (1000 * child.CurrQueryParms.SelectedVariablePeriod);
                    graphTemplateChartParameters.Add(parms);

                }

                newChart.Params = graphTemplateChartParameters;
                graphTemplateCharts.Add(newChart);

                // Reassigned on every pass with all the charts built so far, so after the loop it
                // holds every chart; with no charts it is never assigned.
                template.Charts = graphTemplateCharts.ToArray();
            }

            // BeginExecute returns at once. TemplateId and the alert are updated only in the
            // callback, and only when EnsureExecuteOK accepts the result.
            WebServiceResult<int> wsr = new WebServiceResult<int>(s => s.AddTemplate(template), e =>
            {
                if (ErrorHelper.EnsureExecuteOK(e))
                {
                    TemplateId = e.Result;
                        TelerikWindowManager.Alert(Assets.Resources.ApplicationStrings.Information,
                        string.Format("Template '{0}' saved successfully.", template.TemplateName), Assets.Resources.ApplicationStrings.OkButton);
                }
            });
            wsr.BeginExecute();
        }

        /// <summary>
        /// Delete the selected template entity
        /// </summary>
        public void DeleteTemplate()
        {
            // Uses whatever TemplateId holds at call time, so it targets a saved template only
            // after SaveTemplate's callback has set the id or the id was assigned elsewhere.
            WebServiceResult wsr = new WebServiceResult(s => s.RemoveTemplate(TemplateId), e =>
            {
                if (ErrorHelper.EnsureExecuteOK(e))
                {
                    TelerikWindowManager.Alert(Assets.Resources.ApplicationStrings.Information,
                        string.Format("Template '{0}' removed successfully.", TemplateName), Assets.Resources.ApplicationStrings.OkButton);
                }

            });
            wsr.BeginExecute();
        }
    }
}
