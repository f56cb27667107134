/*
 * Stores and loads graph templates, each holding charts that in turn hold parameters, using SQL
 * text from the imported IOspreySqlProvider. Inserts and deletes share one opened connection and
 * one transaction, so a template and its children are saved or removed as a unit. Reads run as
 * separate queries, one per level. The Map methods turn an input into named, typed command
 * parameters, and the Get Data methods build one object from each reader row.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Linq;
using Osprey.Common.Data;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// MEF gives each importer of IGraphTemplatesDal its own new instance because of the NonShared
    /// policy. Every method reads its SQL from SqlProvider, so that property must be set before any
    /// call.
    /// </summary>
    [PartCreationPolicy(CreationPolicy.NonShared)]
    [Export(typeof(IGraphTemplatesDal))]
    public class GraphsTemplatesDal : DalBase<IOspreySqlProvider>, IGraphTemplatesDal
    {
        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        /// <summary>
        /// Inserts the template row, then a row for each chart, then each of that chart's
        /// parameters, all in one transaction. It returns the scalar from the template insert; if
        /// any step throws, nothing is kept.
        /// </summary>
        public int AddTemplate(GraphTemplate graphTemplate)
        {
            // Holds the scalar returned by the template insert. Each chart insert sends it as
            // TEMPLATE_ID, and it is the value this method returns.
            var chartId = 0;
            using (var conn = CreateConnection())
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    try
                    {
                        //Add graph template
                        chartId = ExecuteScalar<GraphTemplate, int>(SqlProvider.InsertGraphTemplate(), graphTemplate,
                            MapInsertGraphTemplateParams, conn, transaction);
                        foreach (var graphTemplateChart in graphTemplate.Charts)
                        {
                            // The scalar from the chart insert is kept as parameterId but serves
                            // as the chart's id: it is written into each parameter's ChartId and
                            // sent as CHART_ID.
                            var parameterId = ExecuteScalar<int, int>(SqlProvider.InsertGraphTemplateChart(), chartId,
                           MapInsertGraphChartParams, conn, transaction);
                            foreach (var graphChartParameters in graphTemplateChart.Params)
                            {
                                // This overwrites ChartId on the caller's own parameter objects.
                                // If the chart insert returned 17, every parameter of that chart
                                // carries ChartId 17 after the call, whatever it held before.
                                graphChartParameters.ChartId = parameterId;
                                ExecuteInsert(SqlProvider.InsertGraphTemplateParams(), graphChartParameters,
                                MapInsertGraphChartParamsParams, conn, transaction);
                            }
                        }
                        // Reached only after every chart and parameter insert has succeeded.
                        transaction.Commit();
                    }
                    catch
                    {
                        // Undoes the template and any charts or parameters already inserted; the
                        // bare throw then rethrows the original exception with its stack trace.
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
            return chartId;
        }

        /// <summary>
        /// Loads the templates of one type, then the charts of each template, then the parameters
        /// of each chart, running 1 + T + C queries. For example, 2 templates with 3 charts between
        /// them cost 6 reads.
        /// </summary>
        public List<GraphTemplate> GetTemplates(GraphTemplateType graphTemplateType)
        {
            // ToList loads all rows at once, so the loop below can walk the list and fill in each
            // template's charts.
            var templates = ExecuteReader(SqlProvider.GetGraphTemplates(),graphTemplateType, MapGetGraphTemplates, GetGraphTemplatesData).ToList();
            foreach (var template in templates)
            {
                template.Charts = ExecuteReader(SqlProvider.GetGraphTemplateCharts(),template.TemplateId,MapGraphTemplateCharts,GetGraphTemplateChartsData).ToList();
                foreach (var chart in template.Charts)
                {
                    // A temporary GraphTemplateChart carries both ids, so
                    // MapGetGraphTemplateParameters can send TEMPLATE_ID and CHART_ID together.
                    chart.Params = ExecuteReader(SqlProvider.GetGraphTemplateParameters(),
                        new GraphTemplateChart() { TemplateId = template.TemplateId, ChartId = chart.ChartId }, MapGetGraphTemplateParameters,
                        GetGraphTemplateChartParameterData).ToList();
                }
            }
            return templates;
        }

        /// <summary>
        /// Deletes a template with its charts and parameters in one transaction. Through
        /// MapRemoveGraphTemplate, every delete is keyed by the same template id.
        /// </summary>
        public void RemoveTemplate(int templateId)
        {
            using (var conn = CreateConnection())
            {
                conn.Open();
                using (var transaction = conn.BeginTransaction())
                {
                    try
                    {
                        // These deletes go through ExecuteUpdate, whose overload takes the connection and
                        // transaction opened above (ExecuteDelete has none), so they commit or roll back together.
                        ExecuteUpdate(SqlProvider.DeleteGraphTemplateParameters(), templateId, MapRemoveGraphTemplate, conn, transaction);
                        // The order is parameters, then charts, then the template, so rows that
                        // point at a chart or template are gone before that chart or template is
                        // deleted.
                        ExecuteUpdate(SqlProvider.DeleteGraphTemplateCharts(), templateId, MapRemoveGraphTemplate, conn, transaction);
                        ExecuteUpdate(SqlProvider.DeleteGraphTemplate(), templateId, MapRemoveGraphTemplate, conn, transaction);
                        transaction.Commit();
                    }
                    catch
                    {
                        // Rolls back all three deletes together and rethrows the original
                        // exception.
                        transaction.Rollback();
                        throw;
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        /// <summary>
        /// The enum is sent as its int value; GetGraphTemplatesData casts TEMPLATE_TYPE back to the
        /// enum the same way.
        /// </summary>
        private IEnumerable<DbParameterMapping> MapGetGraphTemplates(GraphTemplateType graphTemplateType)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("TEMPLATE_TYPE", DbType.Int32, (int)graphTemplateType)
            };
        }

        private IEnumerable<DbParameterMapping> MapGetGraphTemplateParameters(GraphTemplateChart graphTemplateChart)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("TEMPLATE_ID",DbType.Int32,graphTemplateChart.TemplateId)
                ,DbParameterMapping.Create("CHART_ID",DbType.Int32,graphTemplateChart.ChartId)
            };
        }

        /// <summary>
        /// Sends only the name and type; AddTemplate takes the id from the scalar this insert
        /// returns.
        /// </summary>
        private IEnumerable<DbParameterMapping> MapInsertGraphTemplateParams(GraphTemplate template)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("TEMPLATE_NAME", DbType.String, template.TemplateName)
                ,DbParameterMapping.Create("TEMPLATE_TYPE",DbType.Int32,(int)template.TemplateType)
            };
        }

        /// <summary>
        /// The int passed in is the scalar from the template insert, sent as TEMPLATE_ID.
        /// </summary>
        private IEnumerable<DbParameterMapping> MapInsertGraphChartParams(int templateId)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("TEMPLATE_ID", DbType.Int32, templateId)
            };
        }

        private IEnumerable<DbParameterMapping> MapGetGraphTemplateCharts(int templateId,int chartId)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("TEMPLATE_ID", DbType.Int32, templateId)
                ,DbParameterMapping.Create("CHART_ID",DbType.Int32,chartId)
            };
        }

        /// <summary>
        /// ChartId here is the value AddTemplate copied in from the chart insert's scalar.
        /// </summary>
        private IEnumerable<DbParameterMapping> MapInsertGraphChartParamsParams(GraphTemplateChartParameter chartParameters)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("CHART_ID", DbType.Int32, chartParameters.ChartId)
                ,DbParameterMapping.Create("PARAM_NAME", DbType.String, chartParameters.ParamName)
                ,DbParameterMapping.Create("HARM_NUMBER", DbType.Double, chartParameters.HarmNumber)
                ,DbParameterMapping.Create("TREND_PERIOD", DbType.String, chartParameters.TrendPeriod)
            };
        }

        private IEnumerable<DbParameterMapping> MapRemoveGraphTemplate(int templateId)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("TEMPLATE_ID",DbType.Int32,templateId)
            };
        }

        /// <summary>
        /// GetTemplates uses this to select charts by template id alone.
        /// </summary>
        private IEnumerable<DbParameterMapping> MapGraphTemplateCharts(int templateId)
        {
            return new List<DbParameterMapping>
            {
                DbParameterMapping.Create("TEMPLATE_ID",DbType.Int32,templateId)
            };
        }
        

        private GraphTemplate GetGraphTemplatesData(IDataReader reader)
        {
            return new GraphTemplate
            {
                TemplateId = reader.GetField<int>("TEMPLATE_ID"),
                TemplateName = reader.GetField<string>("TEMPLATE_NAME"),
                TemplateType = (GraphTemplateType)reader.GetField<int>("TEMPLATE_TYPE")
            };
        }

        private GraphTemplateChart GetGraphTemplateChartsData(IDataReader reader)
        {
            return new GraphTemplateChart
            {
                TemplateId = reader.GetField<int>("TEMPLATE_ID"),
                ChartId = reader.GetField<int>("CHART_ID")
            };
        }

        private GraphTemplateChartParameter GetGraphTemplateChartParameterData(IDataReader reader)
        {
            return new GraphTemplateChartParameter
            {
                ParameterId = reader.GetField<int>("PARAM_ID"),
                ChartId = reader.GetField<int>("CHART_ID"),
                ParamName = reader.GetField<string>("PARAM_NAME"),
                HarmNumber = reader.GetField<double>("HARM_NUMBER"),
                TrendPeriod = reader.GetField<decimal>("TREND_PERIOD")
            };
        }
    }
}
