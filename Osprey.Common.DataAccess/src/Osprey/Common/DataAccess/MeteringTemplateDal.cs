/*
 * Stores, lists, renames and deletes metering templates, each tied to a metering config and a
 * template type. Single statements go through the DalBase helpers with SQL from the imported
 * SqlProvider and parameter lists built from a MeteringTemplates object. Deleting a template
 * instead runs five provider statements by hand in one transaction, clearing the template, its
 * meter monitors and its config data together. Rows are mapped back with notifications off while
 * fields are set.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using Osprey.Common.Data;
using Osprey.Common.DataAccess;
using Osprey.Common.DataContracts;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.Helpers;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.Interfaces.Providers;

namespace Osprey.Common.DataAccess
{
    /// <summary>
    /// MEF export under IMeteringTemplateDal; a new instance is made for each import.
    /// </summary>
    [Export(typeof(IMeteringTemplateDal))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MeteringTemplateDal : DalBase<IOspreySqlProvider>,
                                       IMeteringTemplateDal
    {
        [Import(typeof(IOspreySqlProvider))]
        public override IOspreySqlProvider SqlProvider { get; set; }

        /// <summary>
        /// Saves on a connection the helper manages itself.
        /// </summary>
        public void SaveToTemplate(MeteringTemplates meteringTemplate)
        {
            ExecuteUpdate(SqlProvider.SaveToTemplate(), meteringTemplate, ToMeteringTemplateSaveParams);
        }

        /// <summary>
        /// Same save, run on the caller's connection and transaction so it commits or rolls back
        /// with the caller's other steps.
        /// </summary>
        public void SaveToTemplate(MeteringTemplates meteringTemplate, IDbConnection connection,
                                   IDbTransaction transaction)
        {
            ExecuteUpdate(SqlProvider.SaveToTemplate(), meteringTemplate, ToMeteringTemplateSaveParams,connection,transaction);
        }

        public List<MeteringTemplates> GetAllMeteringTemplates()
        {
            return ExecuteReader(SqlProvider.GetAllMeteringTemplates(), ToMeteringTemplate);
        }

        public void UpdateTemplateName(MeteringTemplates meteringTemplate)
        {
            // Reuses the full save mapping, so all five parameters are bound even though the
            // rename SQL may use only some of them.
            ExecuteUpdate(SqlProvider.UpdateTemplateName(),meteringTemplate,ToMeteringTemplateSaveParams);
        }

        /// <summary>
        /// Deletes the template row, the config's meter monitors, its Vecto metadata and Vecto
        /// rows, and finally the config itself. All five run on one command and one transaction, so
        /// either all are committed or none are.
        /// </summary>
        public void DeleteMeteringTemplate(int configId)
        {
            using (IDbConnection conn = CreateConnection())
            {
                conn.Open();

                using (IDbCommand cmd = DbHelper.CreateDbCommand(conn))
                using (IDbTransaction trans = conn.BeginTransaction())
                {
                    cmd.Transaction = trans;

                    // Each statement's SQL comes from the provider with configId already in the
                    // text; no parameters are added to the command.
                    cmd.CommandText = SqlProvider.DeleteMeteringTemplate(configId);
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = SqlProvider.DeleteMeterMonitors(configId);
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = SqlProvider.DeleteTemplateConfig_VectoMetadata(configId);
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = SqlProvider.DeleteTemplateConfig_Vecto(configId);
                    cmd.ExecuteNonQuery();

                    cmd.CommandText = SqlProvider.DeleteTemplateConfig(configId);
                    cmd.ExecuteNonQuery();

                    // Reached only if all five statements succeed; an exception skips it and the
                    // transaction is disposed without a commit.
                    trans.Commit();
                    
                }
            }
        }

        public MeteringTemplates GetMeterTemplateByName(string templateName, MeteringTemplateTypeEnum templateType)
        {
            // A throwaway object carrying only name and type, so the shared parameter-mapper shape
            // can be used for the lookup.
            var meteringTemplate = new MeteringTemplates {TemplateName = templateName, TemplateType = templateType};

            // The lookup matches on name and type together, so the same name under another
            // template type is a different template.
            var result = ExecuteReaderSingle(SqlProvider.GetMeteringTemplateByName(), meteringTemplate,
                ToMeteringTemplateByNameParams, ToMeteringTemplate);

            return result;
        }

        private List<DbParameterMapping> ToMeteringTemplateByNameParams(MeteringTemplates meteringTemplate)
        {
            return new List<DbParameterMapping>
            {//0
                DbParameterMapping.Create("TEMPLATE_NAME",
                        DbType.String, meteringTemplate.TemplateName),//1
                DbParameterMapping.Create("TEMPLATE_TYPE_ID",
                    DbType.Int32, (int)meteringTemplate.TemplateType)
            };
        }

        /// <summary>
        /// Shared by save and rename; the enum is bound as its int value under TEMPLATE_TYPE_ID.
        /// </summary>
        private static List<DbParameterMapping> ToMeteringTemplateSaveParams(MeteringTemplates meteringTemplates)
        {
            return new List<DbParameterMapping>
                       {//0
                           DbParameterMapping.Create("TEMPLATE_ID",DbType.Int32,meteringTemplates.TemplateID),
                               //1
                           DbParameterMapping.Create("METERING_CONFIG_ID", DbType.Int32, meteringTemplates.MeteringConfigID),
                               //2
                           DbParameterMapping.Create("TEMPLATE_NAME", DbType.String, meteringTemplates.TemplateName),
                               //3
                           DbParameterMapping.Create("TEMPLATE_DESCRIPTION", DbType.String, meteringTemplates.TemplateDescription),
                               //4
                            DbParameterMapping.Create("TEMPLATE_TYPE_ID",DbType.Int32,(int)meteringTemplates.TemplateType)

                              
                       };
        }

        /// <summary>
        /// IsNotifying starts false so setting the fields raises no notifications, and the finally
        /// block turns it back on even when a column read throws, though the exception still
        /// reaches the caller.
        /// </summary>
        private static MeteringTemplates ToMeteringTemplate(IDataReader reader)
        {
            var meteringTemplate = new MeteringTemplates { IsNotifying = false };

            try
            {
                meteringTemplate.TemplateID = reader.GetField<int>("TEMPLATE_ID");
                meteringTemplate.MeteringConfigID = reader.GetField<int>("METERING_CONFIG_ID");
                meteringTemplate.TemplateName = reader.GetField<string>("TEMPLATE_NAME");
                meteringTemplate.TemplateDescription = reader.GetField<string>("TEMPLATE_DESCRIPTION");
                // The type column is read through a shared constant and parsed into the enum,
                // unlike the literal column names around it.
                meteringTemplate.TemplateType = reader.ParseEnum<MeteringTemplateTypeEnum>(Constants.Tables.MeteringTemplates.Columns.TemplateTypeId);
                meteringTemplate.TemplateTypeName = reader.GetField<string>("TEMPLATE_TYPE_NAME");
            }
            finally
            {
                meteringTemplate.IsNotifying = true;
            }

            return meteringTemplate;
        }
    }
}
