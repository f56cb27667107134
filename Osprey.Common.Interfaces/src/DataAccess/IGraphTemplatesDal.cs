using Osprey.Common.DataContracts;
using System.Collections.Generic;

namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// Provides the dal interface for the GraphTemplates class
    /// </summary>
    public interface IGraphTemplatesDal
    {
        /// <summary>
        /// Adds new template 
        /// </summary>
        /// <param name="graphTemplate">TemplateToAdd</param>
        /// <returns>Id of added template</returns>
        int AddTemplate(GraphTemplate graphTemplate);

        /// <summary>
        /// Gets list of templates based on type
        /// </summary>
        /// <param name="graphTemplateType">Template type</param>
        /// <returns>List of graph templates</returns>
        List<GraphTemplate> GetTemplates(GraphTemplateType graphTemplateType);

        /// <summary>
        /// Removes template by id
        /// </summary>
        /// <param name="templateId">Template id to be removed</param>
        void RemoveTemplate(int templateId);
    }
}
