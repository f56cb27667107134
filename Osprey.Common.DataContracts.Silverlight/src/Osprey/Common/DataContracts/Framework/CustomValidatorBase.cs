/*
 * Keeps a registry of custom validations keyed by property name, where a validation covering
 * several properties is listed under each of them. Validating one property invokes every distinct
 * validation registered under that name and joins the errors they return. The whole-instance
 * overload repeats this for each registered name, so a validation listed under two names runs
 * twice. The instance argument is never passed to the functions, which must capture what they
 * check. GetDependents reports the other properties that share a validation with the given one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Osprey.Common.DataContracts.Extensions;
using Osprey.Common.DataContracts.Interfaces;

namespace Osprey.Common.DataContracts.Framework
{
	public abstract class CustomValidatorBase : ICustomValidator
	{
		private readonly IDictionary<string, IList<ICustomValidation>> validations;

		protected CustomValidatorBase()
		{
			validations = new Dictionary<string, IList<ICustomValidation>>();
		}

		public IList<IValidationError> Validate<TInstance>(TInstance instance) where TInstance : class
		{
			var errors = new List<IValidationError>();

			foreach (string name in validations.Keys)
			{
				errors.AddRange(Validate(instance, name));
			}

			return errors;
		}

		public IList<IValidationError> Validate<TInstance>(TInstance instance, string propertyName) where TInstance : class
		{
			var errors = new List<IValidationError>();

			// Keys use the dictionary's default case-sensitive comparison.
			if (validations.ContainsKey(propertyName))
			{
				// Distinct drops repeats, though RegisterValidation already refuses to add the
				// same validation twice under one name.
				foreach (ICustomValidation validation in validations[propertyName].Distinct())
				{
					errors.AddRange(validation.ValidationFunc.Invoke());
				}
			}

			return errors;
		}

		public IList<IValidationError> Validate<TInstance, TProperty>(TInstance instance, System.Linq.Expressions.Expression<Func<TProperty>> property) where TInstance : class
		{
			string propertyName = property.GetMemberInfo().Name;
			return Validate(instance, propertyName);
		}

		public bool HasDependents(string propertyName)
		{
			return validations.ContainsKey(propertyName);
		}

		public IEnumerable<string> GetDependents(string propertyName)
		{
			// Unlike Validate and HasDependents, keys match here ignoring case. Example: a
			// validation registered for "Start" and "End" gives GetDependents("Start") = "End";
			// Except removes only the exact name passed in.
			return validations
				.Where(a => string.Compare(a.Key, propertyName, StringComparison.OrdinalIgnoreCase) == 0)
				.Select(a => a.Value)
				.SelectMany(a => a)
				.SelectMany(a => a.PropertyNames)
				.Distinct()
				.Except(new[] { propertyName });
		}

		public void RegisterValidation(ICustomValidation validation)
		{
			foreach (string propertyName in validation.PropertyNames)
			{
				if (!validations.ContainsKey(propertyName))
				{
					validations.Add(propertyName, new List<ICustomValidation>());
				}
				var propertyValidations = validations[propertyName];
				if (!propertyValidations.Contains(validation))
				{
					propertyValidations.Add(validation);
				}
			}
		}

		public void UnregisterValidation(ICustomValidation validation)
		{
			foreach (string propertyName in validation.PropertyNames)
			{
				// The list stays in the dictionary even when emptied, so HasDependents still
				// returns true for that name afterwards.
				if (validations.ContainsKey(propertyName) && validations[propertyName].Contains(validation))
				{
					validations[propertyName].Remove(validation);
				}
			}
		}
	}
}
