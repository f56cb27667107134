using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Osprey.Common.DataContracts.Interfaces {
	/// <summary>
	/// Describes an object which is capable of validating objects to determine if they are well-formed and self-consistent.
	/// </summary>
	public interface IValidator {
		/// <summary>
		/// Validates the specified instance.
		/// </summary>
		/// <typeparam name="TInstance">The type of the instance.</typeparam>
		/// <param name="instance">The instance.</param>
		/// <returns>Zero-or-more-valuation results for the specified instance.</returns>
		IList<IValidationError> Validate<TInstance>(TInstance instance) where TInstance : class;

		/// <summary>
		/// Validates the property of the specified instance.
		/// </summary>
		/// <typeparam name="TInstance">The type of the instance.</typeparam>
		/// <param name="instance">The instance.</param>
		/// <param name="propertyName">The name of the property.</param>
		/// <returns>Zero-or-more-valuation results for the specified instance.</returns>
		IList<IValidationError> Validate<TInstance>(TInstance instance, string propertyName) where TInstance : class;

		/// <summary>
		/// Validates the property of the specified instance.
		/// </summary>
		/// <typeparam name="TInstance">The type of the instance.</typeparam>
		/// <typeparam name="TProperty">The type of the property.</typeparam>
		/// <param name="instance">The instance.</param>
		/// <param name="property">Expression tree with a parameterless, lambda-esque expression to select the property from the parent instance, EG: () => instance.Property</param>
		/// <returns>Zero-or-more-valuation results for the specified instance.</returns>
		IList<IValidationError> Validate<TInstance, TProperty>(TInstance instance, Expression<Func<TProperty>> property) 
			where TInstance : class;
	}

	/// <summary>
	/// 	Describes a validation error, instance, and it's member specifier.
	/// </summary>
	public interface IValidationError {
		/// <summary>
		/// Gets the object instance which contains the invalid property.
		/// </summary>
		object Instance { get; }

		/// <summary>
		/// 	Each property specified by the validation error.
		/// </summary>
		IList<string> PropertyNames { get; }

		/// <summary>
		/// 	A human-readable details about the validation error.
		/// </summary>
		string Message { get; }
	}
}
