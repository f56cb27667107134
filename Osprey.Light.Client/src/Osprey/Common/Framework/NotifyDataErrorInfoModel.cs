namespace Osprey.Common.Framework
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Composition;
	using System.ComponentModel.DataAnnotations;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Reflection;
	using System.Windows;
	using Caliburn.Micro;
	using JetBrains.Annotations;
	using Osprey.Common.DataContracts.Framework;

	/// <summary>
	/// Implements <see cref="INotifyDataErrorInfo"/>.
	/// </summary>
	public abstract class NotifyDataErrorInfoModel : Caliburn.Micro.Screen, INotifyDataErrorInfo
	{
		/// <summary>
		/// Keeps track of current validation errors.
		/// </summary>
		private readonly IDictionary<string, IList<string>> errors = new Dictionary<string, IList<string>>();

		/// <summary>
		/// Gets or sets the <see cref="IsValid"/> flag.
		/// </summary>
		public bool IsValid { get; set; }

		/// <summary>
		/// Gets the current validation errors.
		/// </summary>
		public IDictionary<string, IList<string>> Errors =>
			this.errors;

		/// <summary>
		/// Gets or sets the model attribute validator; imported when the model is composed, and
		/// until then a validator of its own.
		/// </summary>
		[Import]
		[UsedImplicitly]
		public ByAttributeValidator AttributeValidator { get; set; } = new ByAttributeValidator();

		/// <summary>
		/// Occurs when validation errors have changed for a property or for the entire model.
		/// </summary>
		public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

		/// <summary>
		/// Gets all current validation errors of a property.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>
		/// Collection of validation errors.
		/// </returns>
		public IEnumerable GetErrors(string propertyName)
		{
			// A null or empty name asks for errors on the whole model. None are stored that way,
			// so null is returned, and it is also returned for a property without errors.
			if (string.IsNullOrEmpty(propertyName) ||
				!this.Errors.ContainsKey(propertyName))
			{
				return null;
			}

			return this.Errors[propertyName];
		}

		/// <summary>
		/// Gets a value indicating whether any property has a validation error.
		/// </summary>
		public bool HasErrors =>
			this.Errors.Any();

		/// <summary>
		/// Adds a validation error to the model.
		/// </summary>
		/// <typeparam name="TProperty">The type of the property.</typeparam>
		/// <param name="property">The property.</param>
		/// <param name="error">The error.</param>
		public void AddError<TProperty>(
			Expression<Func<TProperty>> property,
			string error) =>
			this.AddError(property.GetMemberInfo().Name, error);

		/// <summary>
		/// Adds a validation error to the model.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="error">The error.</param>
		public void AddError(
			string propertyName,
			string error)
		{
			// A property's list is created on its first error. RemoveError deletes the key once
			// the list empties, so HasErrors, which counts keys, is true only while some message
			// is stored.
			if (!this.Errors.ContainsKey(propertyName))
			{
				this.Errors[propertyName] = new List<string>();
			}

			// A repeated message is ignored and raises no event, so re-validating with the same
			// result does not notify bindings again.
			if (!this.Errors[propertyName].Contains(error))
			{
				this.Errors[propertyName].Add(error);

				this.RaiseErrorsChanged(propertyName);
			}
		}

		/// <summary>
		/// Removes a validation error from the model.
		/// </summary>
		/// <typeparam name="TProperty">The type of the property.</typeparam>
		/// <param name="property">The property.</param>
		/// <param name="error">The error.</param>
		public void RemoveError<TProperty>(
			Expression<Func<TProperty>> property,
			string error) =>
			this.RemoveError(property.GetMemberInfo().Name, error);

		/// <summary>
		/// Removes a validation error from the model.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="error">The error.</param>
		public void RemoveError(
			string propertyName,
			string error)
		{
			if (this.Errors.ContainsKey(propertyName) &&
				this.Errors[propertyName].Contains(error))
			{
				this.Errors[propertyName].Remove(error);
				// Dropping the emptied list keeps HasErrors in line with the remaining messages.
				if (this.Errors[propertyName].Count == 0)
				{
					this.Errors.Remove(propertyName);
				}

				this.RaiseErrorsChanged(propertyName);
			}
		}

		/// <summary>
		/// Removes all validation errors for a property from the model.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		public void RemoveErrors(string propertyName)
		{
			// The event is raised only when something was actually removed.
			if (this.Errors.ContainsKey(propertyName))
			{
				this.Errors.Remove(propertyName);

				this.RaiseErrorsChanged(propertyName);
			}
		}

		/// <summary>
		/// Notifies <see cref="ErrorsChanged"/> subscribers.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		public void RaiseErrorsChanged(string propertyName)
		{
			if (this.ErrorsChanged != null)
			{
				this.ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Updates the specified property and validates it afterwards.
		/// </summary>
		/// <typeparam name="TProperty">The type of the property.</typeparam>
		/// <param name="property">The property.</param>
		public void ValidateNotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
		{
			// This property's messages are refreshed before the change notification, so bindings
			// re-querying GetErrors see them. ValidateAll(false) afterwards only recomputes
			// IsValid across the model and leaves stored messages untouched.
			this.ValidateAttributes(property.GetMemberInfo().Name);
			this.NotifyOfPropertyChange(property);

			this.ValidateAll(false);
		}

		/// <summary>
		/// Validates all properties of the model.
		/// </summary>
		/// <param name="raiseError">Whether an error should be raised or not.</param>
		public void ValidateAll(bool raiseError = true)
		{
			// Only public properties carrying a ValidationAttribute, declared or inherited, take
			// part.
			var properties = this.GetType()
				.GetProperties()
				.Where(p => p.GetCustomAttributes(typeof(ValidationAttribute), true).Any());

			// NOTE when only checking, skip other validation when we found the first error
			if (this.IsValid || raiseError)
			{
				// With raiseError every property is validated and its messages raised. When only
				// checking, the loop runs only when IsValid is already true and stops at the first
				// failing property. IsValid ends true only when every checked property passed.
				var allValid = true;
				foreach (var property in properties)
				{
					this.ValidateAttributes(property.Name, raiseError);
					allValid &= this.IsValid;
					if (!this.IsValid && !raiseError)
					{
						break;
					}
				}
				this.IsValid = allValid;
			}
		}

		/// <summary>
		/// Validates all attributes of the model.
		/// </summary>
		/// <typeparam name="TProperty">The type of the property.</typeparam>
		/// <param name="property">The property.</param>
		protected void ValidateAttributes<TProperty>(Expression<Func<TProperty>> property)
		{
			this.ValidateAttributes(property.GetMemberInfo().Name);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="NotifyDataErrorInfoModel"/> class.
		/// </summary>
		protected NotifyDataErrorInfoModel()
		{
		}

		/// <summary>
		/// Validates all attributes of the model.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="raiseError">Whether an error should be raised or not.</param>
		protected void ValidateAttributes(string propertyName, bool raiseError = true)
		{
			// With raiseError false, stored messages are neither cleared nor added, and only
			// IsValid reflects the result.
			if (raiseError) this.RemoveErrors(propertyName);

			var errors = this.AttributeValidator.Validate(this, propertyName)
				.Select(a => a.Message)
				.ToList();

			// IsValid describes only the property just validated, not the whole model.
			this.IsValid = !errors.Any();

			if (!this.IsValid)
			{
				if (raiseError)
				{
					foreach (var error in errors)
					{
						this.AddError(propertyName, error);
					}
				}
			}
		}
	}
}
