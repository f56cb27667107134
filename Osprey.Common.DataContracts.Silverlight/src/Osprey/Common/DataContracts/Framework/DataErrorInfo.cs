/*
 * Base for data contracts that report validation errors through IDataErrorInfo and
 * INotifyDataErrorInfo, kept in two separate per-property stores. Attribute validation feeds the
 * IDataErrorInfo side: reading the indexer re-runs Validate for that column, which clears the
 * property's errors and refills them from AttributeValidator. The INotifyDataErrorInfo side reads
 * only customErrors, which change only through AddCustomError and RemoveCustomError, each raising
 * ErrorsChanged when something changes. AttributeValidator comes from a MEF import. After
 * deserialization, both stores are recreated and IoC.BuildUp supplies it again.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using Caliburn.Micro;
using Osprey.Common.DataContracts.Interfaces;
using System;
using System.Runtime.Serialization;

namespace Osprey.Common.DataContracts.Framework
{
	[Serializable]
	[DataContract]
	public abstract class DataErrorInfo : PropertyChangedBase, IDataErrorInfo, INotifyDataErrorInfo
	{
		private IDictionary<string, IList<IValidationError>> errors;
		private IDictionary<string, IList<IValidationError>> customErrors;

		[Import(typeof(ByAttributeValidator))]
		public IValidator AttributeValidator { get; set; }

		public ICustomValidator CustomValidator { get; set; }

		public string this[string columnName]
		{
			get
			{
				// While notifications are off, as during deserialization, no validation runs and
				// null is returned.
				if (IsNotifying)
				{
					Validate(columnName);
					return GetPropertyErrorString(columnName);
				}
				return null;
			}
		}

		public string Error
		{
			get
			{
				return GetErrorString();
			}
		}

		public bool HasErrors
		{
			get { return customErrors.Any(); }
		}

		public IEnumerable GetErrors(string propertyName)
		{
			// An unknown or empty name gives null, not an empty sequence.
			if (string.IsNullOrEmpty(propertyName) || !customErrors.ContainsKey(propertyName))
				return null;

			return customErrors[propertyName];
		}

		public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

		public void RaiseErrorsChanged(string propertyName)
		{
			if (ErrorsChanged != null)
				ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
		}

		public void AddCustomError(string propertyName, IValidationError error, bool isWarning = false)
		{
			if (!customErrors.ContainsKey(propertyName))
			{
				customErrors[propertyName] = new List<IValidationError>();
			}

			// A message already present, ignoring case, adds nothing and raises no event. Warnings
			// are appended and errors are inserted at the front, so errors come before warnings
			// and the newest error comes first.
			if (!customErrors[propertyName].Where(a=>string.Compare(a.Message, error.Message, StringComparison.OrdinalIgnoreCase) == 0).Any())
			{
				if (isWarning)
					customErrors[propertyName].Add(error);
					else
				customErrors[propertyName].Insert(0, error);

				RaiseErrorsChanged(propertyName);
			}
		}

		public void RemoveCustomError(string propertyName, string message)
		{
			if (customErrors.ContainsKey(propertyName))
			{
				var removeItem = customErrors[propertyName].Where(a => string.Compare(a.Message, message, StringComparison.OrdinalIgnoreCase) == 0).FirstOrDefault();
				if (removeItem != null)
				{
					customErrors[propertyName].Remove(removeItem);
					// The key is dropped when its list empties, so HasErrors turns false once the
					// last custom error goes.
					if (!customErrors[propertyName].Any())
					{
						customErrors.Remove(propertyName);
					}
					RaiseErrorsChanged(propertyName);
				}
			}
		}

		public void Validate(string propertyName)
		{
			ClearErrors(propertyName);
			foreach (IValidationError result in AttributeValidator.Validate(this, propertyName).ToList())
			{
				AddError(propertyName, result);
			}
		}

		public void AddError(string propertyName, IValidationError error, bool isWarning = false)
		{
			if (!errors.ContainsKey(propertyName))
			{
				errors[propertyName] = new List<IValidationError>();
			}

			// Unlike AddCustomError, this raises no ErrorsChanged; the indexer reads the result
			// instead.
			if (!errors[propertyName].Where(a => string.Compare(a.Message, error.Message, StringComparison.OrdinalIgnoreCase) == 0).Any())
			{
				if (isWarning)
		            errors[propertyName].Add(error);
		        else
				errors[propertyName].Insert(0, error);
			}
		}

		public void AddErrors(DataErrorInfo source)
		{
			// Copies only the source's attribute errors, not its custom ones. Each is added as a
			// non-warning and inserted at the front, so their order is reversed.
			IDictionary<string, IList<IValidationError>> sourceErrors = source.errors;
			foreach (string propertyName in sourceErrors.Keys)
			{
				foreach (IValidationError error in sourceErrors[propertyName])
				{
                    AddError(propertyName, error);
				}
			}
		}

		public void ClearErrors()
		{
			if (errors.Any())
				errors.Clear();
		}

		public void ClearErrors(string propertyName)
		{
			if (errors.ContainsKey(propertyName))
				errors.Remove(propertyName);
		}

		protected DataErrorInfo()
		{
			errors = new Dictionary<string, IList<IValidationError>>();
			customErrors = new Dictionary<string, IList<IValidationError>>();
		}

		/// <summary>
		/// Matches by equality, not by message as the Add methods do, and drops the key once its
		/// list is empty.
		/// </summary>
		protected virtual void RemoveError(string propertyName, IValidationError error)
		{
			if (errors.ContainsKey(propertyName) && errors[propertyName].Contains(error))
			{
				errors[propertyName].Remove(error);
				if (!errors[propertyName].Any()) { errors.Remove(propertyName); }
			}
		}

		/// <summary>
		/// Data contract deserialization does not run the constructor, so the dictionaries are
		/// created again here and imports are rebuilt.
		/// </summary>
		[OnDeserialized]
		public void OnDeserialized(StreamingContext context)
		{
            base.OnDeserialized(context);
            errors = new Dictionary<string, IList<IValidationError>>();
            customErrors = new Dictionary<string, IList<IValidationError>>();
			IoC.BuildUp(this);
		}

		private string GetErrorString()
		{
			var results =
				errors
				.SelectMany(a => a.Value)
				.Select(a => a.Message);
			// Messages from all properties are joined by newlines, giving an empty string when
			// there are none.
			return string.Join(Environment.NewLine, results);
		}

		private string GetPropertyErrorString(string propertyName)
		{
			if (errors.ContainsKey(propertyName))
			{
				return string.Join(Environment.NewLine, errors[propertyName].Select(a => a.Message));
			}
			return null;
		}
	}
}
