/*
 * Manages metering templates: most methods pass straight through to the template data layer, while
 * export and import move one template with its configuration to and from a file using binary
 * serialization. Export writes a version number and then one tuple, whose shape depends on the
 * template type. Import reads them back in the same order, resolving types only through a binder
 * that admits a fixed set of types. It then infers the template type from the tuple's shape,
 * rejects a name already used for that type, clears the meter point link and inserts the
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Osprey.Common;
using Osprey.Common.DataContracts;
using Osprey.Common.Interfaces.DataAccess;
using Osprey.Common.ServerGateway;
using Osprey.Light.Services;

namespace Osprey.Light.Services.Services
{
	/// <summary>
	/// NonShared creation gives each importer its own instance, and the Vecto data layer and
	/// gateway imports are also required to be non-shared.
	/// </summary>
	[Export(typeof(MeteringTemplateService))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class MeteringTemplateService
	{
		readonly IOspreyNLogger Logger = OspreyLogManager.GetNLogger();

		[Import]
		public IMeteringTemplateDal MeteringTemplateDal { get; set; }
		[Import]
		public IMeteringConfigDal MeteringConfigDal { get; set; }
		[Import]
		public IMeterMonitorsDal MeterMonitorsDal { get; set; }
		[Import(RequiredCreationPolicy = CreationPolicy.NonShared)]
		public IVectoDal VectoDal { get; set; }
		[Import(RequiredCreationPolicy = CreationPolicy.NonShared)]
		public OspreyServerGateway Gateway { get; set; }

		public void SaveToTemplate(MeteringTemplates meteringTemplate)
		{
			MeteringTemplateDal.SaveToTemplate(meteringTemplate);
		}

		public List<MeteringTemplates> GetAllMeteringTemplates()
		{
			return MeteringTemplateDal.GetAllMeteringTemplates();
		}

		public void UpdateTemplateName(MeteringTemplates meteringTemplate)
		{
			MeteringTemplateDal.UpdateTemplateName(meteringTemplate);
		}

		public void DeleteMeteringTemplate(int configId)
		{
			MeteringTemplateDal.DeleteMeteringTemplate(configId);
		}

		/// <summary>
		/// FileMode.Create replaces any existing file. For a template type other than the two
		/// handled cases, toSerialize stays null.
		/// </summary>
		public void ExportMeteringTemplate(string templateName, string filename, MeteringTemplateTypeEnum meteringTemplateType)
		{
			using (var fileStream = new FileStream(filename, FileMode.Create))
			{
				var formatter = new BinaryFormatter();

				Object toSerialize = null;

				var template = MeteringTemplateDal.GetMeterTemplateByName(templateName, meteringTemplateType);
				
				switch (meteringTemplateType)
				{
					case MeteringTemplateTypeEnum.ImpedoDuoVectoII:
						var config = MeteringConfigDal.GetMeteringConfig(template.MeteringConfigID);
						var monitors = MeterMonitorsDal.GetMeterMonitors(template.MeteringConfigID);
						toSerialize = new Tuple<MeteringTemplates, MeteringConfigExt, List<MeterMonitor>>(template, config, monitors);
						break;
					case MeteringTemplateTypeEnum.VectoGraph:
						var vectoConfig = VectoDal.GetVectoConfig(template.MeteringConfigID);
						toSerialize = new Tuple<MeteringTemplates, VectoConfiguration>(template, vectoConfig);
						break;
				}

				// The version marker must precede the payload, because import reads a double first
				// and warns when it is below 1.0.
				formatter.Serialize(fileStream, 1.0);
				formatter.Serialize(fileStream, toSerialize);
			}
		}

		/// <summary>
		/// Returns the name the template was stored under; a null or empty newTemplateName keeps
		/// the name carried in the file.
		/// </summary>
		public string ImportMeteringTemplate(string filename, string newTemplateName)
		{
			var templateName = string.Empty;

			using (var fileStream = new FileStream(filename, FileMode.Open))
			{
				// The binder is consulted for every type named in the stream, so a disallowed type
				// aborts deserialization with a SerializationException.
				var formatter = new BinaryFormatter { Binder = new TemplateBinder() };

				dynamic deserialized = null;
				MeteringTemplateTypeEnum templateType = MeteringTemplateTypeEnum.ImpedoDuoVectoII;
				Tuple<MeteringTemplates, MeteringConfigExt, List<MeterMonitor>> meteringTemplate = null;
				Tuple<MeteringTemplates, VectoConfiguration> vectoTemplate = null;

				try
				{
					// Files without a leading version are still accepted: if the first object is,
					// say, a tuple, the cast to double throws, the stream is rewound to 0 and the
					// payload is read from the start.
					try
					{
						var versionMeteringTemplate = (double)formatter.Deserialize(fileStream);
						if (versionMeteringTemplate < 1.0)
						{
							Logger.Warn("Template format is of version {0}, but current template formate version is {1}", versionMeteringTemplate, 1.0);
						}
					}
					catch(Exception e)
					{
						Logger.WarnException("Template file is in unknown template format, template may not deserialize correctly", e);
						fileStream.Position = 0;
					}
					deserialized = formatter.Deserialize(fileStream);

					// The tuple's shape alone decides the template type; with three items it is
					// ImpedoDuoVectoII, and with two it is VectoGraph.
					if (deserialized is Tuple<MeteringTemplates, MeteringConfigExt, List<MeterMonitor>>)
					{
						templateType = MeteringTemplateTypeEnum.ImpedoDuoVectoII;
						meteringTemplate = (Tuple<MeteringTemplates, MeteringConfigExt, List<MeterMonitor>>) deserialized;
					}
					else if (deserialized is Tuple<MeteringTemplates, VectoConfiguration>)
					{
						templateType = MeteringTemplateTypeEnum.VectoGraph;
						vectoTemplate = (Tuple<MeteringTemplates, VectoConfiguration>) deserialized;
					}
					else
					{
						throw new Exception("Unable to extract template information");
					}
				}
				catch (Exception e)
				{
					Logger.ErrorException($"Template import from file {filename} failed", e);
					throw new Exception("Template import failed. Please contact support.");
				}

				// dynamic lets both tuple shapes share this code; in each, Item1 is the
				// MeteringTemplates.
				var name = string.IsNullOrEmpty(newTemplateName) ? deserialized.Item1.TemplateName : newTemplateName;

				var meterTemplate = MeteringTemplateDal.GetMeterTemplateByName(name, deserialized.Item1.TemplateType);

				// Name uniqueness is checked per template type, and this exception is thrown
				// outside the try, so it reaches the caller unchanged.
				if (meterTemplate != null)
				{
					throw new Exception(string.Format("template exists: [{0}]", name));
				}

				deserialized.Item1.TemplateName = name;

				templateName = deserialized.Item1.TemplateName;

				switch (templateType)
				{
					case MeteringTemplateTypeEnum.ImpedoDuoVectoII:
						// deserialized and meteringTemplate refer to the same tuple, so the
						// cleared meter point is what gets inserted; the property casing differs
						// between the two config types and is resolved at run time.
						deserialized.Item2.MeterPointID = null;
						MeteringConfigDal.InsertMeteringConfig(meteringTemplate.Item2, meteringTemplate.Item3.ToList(), meteringTemplate.Item1);
						break;
					case MeteringTemplateTypeEnum.VectoGraph:
						deserialized.Item2.MeterPointId = null;
						MeteringConfigDal.InsertMeteringConfig(vectoTemplate.Item2, vectoTemplate.Item1);
						break;
				}
			}

			return templateName;
		}

		public void GetMeterTemplateByName(string templateName, MeteringTemplateTypeEnum meteringTemplateType)
		{
			MeteringTemplateDal.GetMeterTemplateByName(templateName, meteringTemplateType);
		}

		/// <summary>
		/// Maps a type name from the stream to a Type, or throws unless IsAllowed accepts it.
		/// </summary>
		private sealed class TemplateBinder : SerializationBinder
		{
			// Dictionary<,> (with its key/value pairs and default string comparer) and IList<> come from the
			// contracts' validation errors and VECTO metadata.
			private static readonly HashSet<Type> AllowedGenerics = new HashSet<Type> { typeof(Tuple<,>), typeof(Tuple<,,>), typeof(List<>), typeof(Nullable<>),
				typeof(Dictionary<,>), typeof(KeyValuePair<,>), typeof(IList<>), EqualityComparer<string>.Default.GetType().GetGenericTypeDefinition() };

			/// <summary>
			/// Non-generic types are admitted when they live in the assembly of one of the template
			/// contract types.
			/// </summary>
			private static readonly HashSet<System.Reflection.Assembly> AllowedAssemblies = new HashSet<System.Reflection.Assembly>
			{
				typeof(MeteringTemplates).Assembly, typeof(MeteringConfigExt).Assembly, typeof(MeterMonitor).Assembly, typeof(VectoConfiguration).Assembly
			};

			public override Type BindToType(string assemblyName, string typeName)
			{
				var type = Type.GetType(typeName + ", " + assemblyName, false);
				if (type == null || !IsAllowed(type))
				{
					throw new SerializationException($"Type not allowed in template file: {typeName}");
				}
				return type;
			}

			/// <summary>
			/// Works recursively: an array is judged by its element type, and a generic type needs
			/// its definition in AllowedGenerics and every argument allowed. For example,
			/// Tuple&lt;string, int&gt; passes, and List&lt;MeterMonitor&gt; passes because
			/// List&lt;&gt; is listed and MeterMonitor's assembly is allowed.
			/// </summary>
			private static bool IsAllowed(Type type)
			{
				if (type.IsArray)
				{
					return IsAllowed(type.GetElementType());
				}
				if (type.IsGenericType)
				{
					return AllowedGenerics.Contains(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsAllowed);
				}
				return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
					|| type == typeof(TimeSpan) || type == typeof(Guid) || AllowedAssemblies.Contains(type.Assembly);
			}
		}
	}
}
