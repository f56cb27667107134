using Osprey.Common.DataContracts;
using System.Collections.Generic;
using System.Data;

namespace Osprey.Common.Interfaces.DataAccess
{
    /// <summary>
    /// Provides the dal interface for the MeteringTemplate class
    /// </summary>
    public interface IMeteringTemplateDal
    {
        /// <summary>
        /// Converts a metering configuration into a metering template
        /// </summary>
        /// <param name="meteringTemplate"></param>
        void SaveToTemplate(MeteringTemplates meteringTemplate);

        /// <summary>
        /// Converts a metering configuration into a metering template
        /// </summary>
        /// <param name="meteringTemplate">Metering Template to be saved</param>
        /// <param name="conn">Connection to work with</param>
        /// <param name="transaction">Transaction to work with</param>
        void SaveToTemplate(MeteringTemplates meteringTemplate, IDbConnection conn, IDbTransaction transaction);

        /// <summary>
        /// Gets all available metering templates
        /// </summary>
        /// <returns>list of all the available templates</returns>
        List<MeteringTemplates> GetAllMeteringTemplates();

        /// <summary>
        /// Updates template name
        /// </summary>
        /// <param name="meteringTemplate">Metering template to be updated</param>
        void UpdateTemplateName(MeteringTemplates meteringTemplate);

        /// <summary>
        /// Deletes a specific metering template
        /// </summary>
        /// <param name="configId">The id of the template to delete</param>
        void DeleteMeteringTemplate(int configId);
                
        /// <summary>
        /// Gets a specific metering template.  If metering template is not found,
        /// null will be returned.
        /// </summary>
        /// <param name="templateName">Metering Template Name</param>
        /// <param name="templateType">Metering Template type</param>
        /// <returns></returns>
        MeteringTemplates GetMeterTemplateByName(string templateName, MeteringTemplateTypeEnum templateType);        
    }
}
