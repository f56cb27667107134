namespace Osprey.Light.Services.Services
{
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using Osprey.Common.DataContracts;
    using Osprey.Common.Interfaces.DataAccess;

    /// <summary>
    /// Graph Templates service for light PF
    /// </summary>
    [Export(typeof(GraphTemplatesService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class GraphTemplatesService
    {
        /// <summary>
        /// The DAL for accessing graph templates
        /// </summary>
        [Import(typeof(IGraphTemplatesDal))]
        public IGraphTemplatesDal GraphTemplatesDal { get; set; }

        /// <summary>
        /// Adds the template
        /// </summary>
        /// <param name="graphTemplate">The graph template.</param>
        /// <returns></returns>
        public int AddTemplate(GraphTemplate graphTemplate)
        {
            // The returned integer is whatever the DAL reports for the new template; this service
            // adds no checks before inserting.
            return GraphTemplatesDal.AddTemplate(graphTemplate);
        }

        /// <summary>
        /// Gets the templates.
        /// </summary>
        /// <param name="graphTemplateType">Type of the graph template.</param>
        /// <returns></returns>
        public List<GraphTemplate> GetTemplates(GraphTemplateType graphTemplateType)
        {
            // Only templates of the requested type are returned, and the ordering is left to the
            // DAL.
            return GraphTemplatesDal.GetTemplates(graphTemplateType);
        }

        /// <summary>
        /// Removes the template from database.
        /// </summary>
        /// <param name="templateId">The Id of the template.</param>
        public void RemoveTemplate(int templateId)
        {
            // The removal is passed straight to the DAL, which decides what happens when the id
            // does not exist.
            GraphTemplatesDal.RemoveTemplate(templateId);
        }
    }
}
