/*
 * Checks an object's public properties against the DataAnnotations ValidationAttribute instances
 * applied to them and turns each failing attribute into a ValidationError naming the instance and
 * that property. The whole-object overload sends every public property through
 * GetValidationErrors. The expression overload takes the property name from the expression and
 * hands it to the string overload, which finds the property by name. MEF exports it as non-shared,
 * so each import gets its own validator.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Interfaces;

namespace Osprey.Common.DataContracts.Framework
{
	[Export(typeof(ByAttributeValidator))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class ByAttributeValidator : IValidator
	{
		public IList<IValidationError> Validate<TInstance>(TInstance instance) where TInstance : class
		{
			return instance.GetType()
				.GetProperties()
				.SelectMany(a => GetValidationErrors(instance, a)).ToList();
		}

		public IList<IValidationError> Validate<TInstance, TProperty>(TInstance instance, System.Linq.Expressions.Expression<Func<TProperty>> property) where TInstance : class
		{
			string propertyName = property.GetMemberInfo().Name;
			return Validate(instance, propertyName);
		}

		public IList<IValidationError> Validate<TInstance>(TInstance instance, string propertyName) where TInstance : class
		{
			// A null instance yields null, not an empty list.
			IList<IValidationError> errors = null;

			if (instance != null)
			{
				PropertyInfo property = instance.GetType().GetProperty(propertyName);

				errors = GetValidationErrors(instance, property);
			}

			return errors;
		}

		private static IList<IValidationError> GetValidationErrors<TInstance>(TInstance instance, PropertyInfo property) where TInstance : class
		{
			var context = new ValidationContext(instance, null, null) { MemberName = property.Name };
			// Each failing attribute is evaluated twice, once here to filter and once below to
			// take its message, so the property getter also runs more than once.
			return property.GetAttributes<ValidationAttribute>(true)
				.Where(a => a.GetValidationResult(property.GetValue(instance, null), context) != ValidationResult.Success)
				.Select(a =>
				{
					// An attribute whose message comes from a resource keeps it: setting ErrorMessage
					// as well makes FormatErrorMessage throw.
					if (string.IsNullOrEmpty(a.ErrorMessage) && string.IsNullOrEmpty(a.ErrorMessageResourceName))
					{
						a.ErrorMessage = a.GetValidationResult(property.GetValue(instance, null), context).ErrorMessage;
					}
					// The error lists only this property among its member names.
					return new ValidationError(instance, a.FormatErrorMessage(property.Name), new[] { property.Name });
				}).OfType<IValidationError>().ToList();
		}
	}
}
