using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using Osprey.Light.Client.Assets.Resources;
using Caliburn.Micro;

namespace Osprey.Light.Client.Framework.UI
{
    /// <summary>
    /// Provides easier methods to validate data and also implements 
    /// <see cref="IDataErrorInfo"/> interface implementation based on custum methods and logic
    /// </summary>
    public class DataErrorInfo : Screen, IDataErrorInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataErrorInfo"/> class.
        /// </summary>
        public DataErrorInfo()
        {
            // Errors starts empty, so IsValid is true until a validator stores a message, and
            // unvalidated properties read as null through the indexer.
            this.Errors = new Dictionary<string, string>();
        }

        #region (protected methods) Validate

        /// <summary>
        /// Validates the specified property. 
        /// </summary>
        /// <typeparam name="TProperty">The type of the property.</typeparam>
        /// <param name="value">The value.</param>
        /// <param name="property">The property, required for the error messages.</param>
        /// <returns>Whether the specified value is valid</returns>
        protected bool Validate<TProperty>(object value, Expression<Func<TProperty>> property)
        {
            // The expression is used only for its member name, so the ValidationContext checks the
            // attributes declared on that property.
            var name = property.GetMemberInfo().Name;
            var results = new List<ValidationResult>();

            // The passed value is checked, not the property's current value. The results list is
            // discarded and nothing is written to Errors, so IsValid is unaffected.
            return Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = name }, results);
        }

        #endregion (protected methods) Validate

        #region (protected methods) RunValidators

        /// <summary>
        /// Runs the validators.
        /// </summary>
        /// <param name="validators">The validators.</param>
        /// <returns>whether all validations were succesfull</returns>
        protected static ValidationResult RunValidators(Func<ValidationResult>[] validators)
        {
            // Stops at the first failure, so later validators do not run and their Errors entries
            // keep their earlier messages. Order matters. An empty array returns Success.
            foreach (var validator in validators)
            {
                var result = validator();
                // Every helper here returns either the shared ValidationResult.Success or a new
                // instance, so comparing references is enough.
                if (result != ValidationResult.Success)
                {
                    return result;
                }
            }
            return ValidationResult.Success;
        }

        #endregion (protected methods) RunValidators

        #region (protected methods) ValidateValue

        /// <summary>
        /// Validates the value is required.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>whether validation was succesfull</returns>
        protected ValidationResult ValidateValueIsRequired(object value, string propertyName)
        {
            // Any non-null value passes, including an empty string.
            var errorMessage = value == null ? ApplicationStrings.DataErrorinfo_ErrorValueIsRequired : null;
            this[propertyName] = errorMessage;
            // The returned result carries an empty message. The readable text is kept in Errors
            // through the indexer, where bindings read it via IDataErrorInfo.
            return errorMessage == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        /// <summary>
        /// Validates the value is empty.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>whether validation was succesfull</returns>
        protected ValidationResult ValidateValueIsEmpty(object value, string propertyName)
        {
            // This is the inverse of the required check: it passes only when the value is null.
            var errorMessage = value != null ? ApplicationStrings.DataErrorInfo_ErrorValueIsEmpty : null;
            this[propertyName] = errorMessage;
            return errorMessage == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        #region GreaterThan

        /// <summary>
        /// Validates the value is greater than.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>whether validation was succesfull</returns>
        protected ValidationResult ValidateValueIsGreaterThan(float value, float minValue, string propertyName)
        {
            // Strict check: with minValue 5, the value 5 fails and 5.1 passes. NaN fails every
            // comparison. Format arguments are {0} value, {1} minValue.
            var errorMessage = value > minValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsGreaterThan, value, minValue);
            this[propertyName] = errorMessage;
            return errorMessage == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        /// <summary>
        /// Validates the value is greater than.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="required">when true, indicates the value may not be null</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>whether validation was succesfull</returns>
        protected ValidationResult ValidateValueIsGreaterThan(float? value, float minValue, bool required, string propertyName)
        {
            // A present value goes to the non-nullable check. A missing value fails only when
            // required.
            if (value.HasValue)
                return this.ValidateValueIsGreaterThan(value.Value, minValue, propertyName);

            if (required)
                return ValidateValueIsRequired(value, propertyName);

            // Clears any earlier error, so a message does not linger after an optional value is
            // emptied.
            this[propertyName] = null;
            return ValidationResult.Success;
        }

        #endregion GreaterThan

        #region GreaterThanOrEqual

        /// <summary>
        /// Validates the value is greater than or equal.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>whether validation was succesfull</returns>
        protected ValidationResult ValidateValueIsGreaterThanOrEqual(float value, float minValue, string propertyName)
        {
            // With minValue 5, the value 5 passes and 4.9 fails.
            var errorMessage = value >= minValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsGreaterThanOrEqual, value, minValue);
            this[propertyName] = errorMessage;
            return errorMessage == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        /// <summary>
        /// Validates the value is greater than or equal.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="required">when true, indicates the value may not be null</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>whether validation was succesfull</returns>
        protected ValidationResult ValidateValueIsGreaterThanOrEqual(float? value, float minValue, bool required, string propertyName)
        {
            if (value.HasValue)
                return this.ValidateValueIsGreaterThanOrEqual(value.Value, minValue, propertyName);

            if (required)
                return ValidateValueIsRequired(value, propertyName);

            this[propertyName] = null;
            return ValidationResult.Success;
        }

        #endregion GreaterThanOrEqual

        #region SmallerThan

        /// <summary>
        /// Validates the value is smaller than.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>whether validation was succesfull</returns>
        protected ValidationResult ValidateValueIsSmallerThan(float value, float maxValue, string propertyName)
        {
            // Strict check: with maxValue 10, the value 10 fails.
            var errorMessage = value < maxValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsSmallerThan, value, maxValue);
            this[propertyName] = errorMessage;
            return errorMessage == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        /// <summary>
        /// Validates the value is smaller than.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <param name="required">when true, indicates the value may not be null</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>whether validation was succesfull</returns>
        protected ValidationResult ValidateValueIsSmallerThan(float? value, float maxValue, bool required, string propertyName)
        {
            if (value.HasValue)
                return this.ValidateValueIsSmallerThan(value.Value, maxValue, propertyName);

            if (required)
                return ValidateValueIsRequired(value, propertyName);

            this[propertyName] = null;
            return ValidationResult.Success;
        }

        #endregion SmallerThan

        #region SmallerThanOrEqual

        /// <summary>
        /// Validates the value is smaller than or equal.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>whether validation was succesfull</returns>
        protected ValidationResult ValidateValueIsSmallerThanOrEqual(float value, float maxValue, string propertyName)
        {
            // With maxValue 10, the value 10 passes and 10.1 fails.
            var errorMessage = value <= maxValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsSmallerThanOrEqual, value, maxValue);
            this[propertyName] = errorMessage;
            return errorMessage == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        /// <summary>
        /// Validates the value is smaller than or equal.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <param name="required">when true, indicates the value may not be null</param>
        /// <param name="propertyName">Name of the property.</param>
        protected ValidationResult ValidateValueIsSmallerThanOrEqual(float? value, float maxValue, bool required, string propertyName)
        {
            if (value.HasValue)
                return this.ValidateValueIsSmallerThanOrEqual(value.Value, maxValue, propertyName);

            if (required)
                return ValidateValueIsRequired(value, propertyName);

            this[propertyName] = null;
            return ValidationResult.Success;
        }

        #endregion SmallerThanOrEqual

        #region Range

        /// <summary>
        /// Validates the value is inclusive in a range.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>whether validation was succesfull</returns>
        protected ValidationResult ValidateValueIsInclusiveInRange(float value, float minValue, float maxValue, string propertyName)
        {
            // Both bounds are included: with 0..10, both 0 and 10 pass. If minValue is greater
            // than maxValue, no value passes.
            var errorMessage = value >= minValue && value <= maxValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsInclusiveInRange, value, minValue, maxValue);
            this[propertyName] = errorMessage;
            return errorMessage == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        /// <summary>
        /// Validates the value is shorter than.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="maxLength">The maximum length.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>whether validation was succesfull</returns>
        protected ValidationResult ValidateValueIsExclusiveShorterThan(string value, int maxLength, string propertyName)
        {
            // A null or empty value passes. The stored message then stays string.Empty rather than
            // null.
            var errorMessage = string.Empty;
            if (!string.IsNullOrEmpty(value))
            {
                // Exclusive limit: maxLength 10 accepts up to 9 characters. Format arguments are
                // {0} maxLength, {1} actual length, which is the reverse of the numeric helpers.
                errorMessage = value.Length < maxLength ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsExclusiveShorterThan, maxLength, value.Length);
            }
            this[propertyName] = errorMessage;
            // IsNullOrEmpty is used because the passing path for empty input stores string.Empty.
            return string.IsNullOrEmpty(errorMessage) ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        /// <summary>
        /// Validates the value is inclusive in a range.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <param name="required">when true, indicates the value may not be null</param>
        /// <param name="propertyName">Name of the property.</param>
        protected ValidationResult ValidateValueIsInclusiveInRange(float? value, float minValue, float maxValue, bool required, string propertyName)
        {
            if (value.HasValue)
                return this.ValidateValueIsInclusiveInRange(value.Value, minValue, maxValue, propertyName);

            if (required)
                return ValidateValueIsRequired(value, propertyName);

            this[propertyName] = null;
            return ValidationResult.Success;
        }

        /// <summary>
        /// Validates the value is exclusive in a range.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>whether validation was succesfull</returns>
        protected ValidationResult ValidateValueIsExclusiveInRange(float value, float minValue, float maxValue, string propertyName)
        {
            // Both bounds are excluded: with 0..10, both 0 and 10 fail.
            var errorMessage = value > minValue && value < maxValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsExclusiveInRange, value, minValue, maxValue);
            this[propertyName] = errorMessage;
            return errorMessage == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        /// <summary>
        /// Validates the value is exclusive in a range.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="minValue">The minimum value.</param>
        /// <param name="maxValue">The maximum value.</param>
        /// <param name="required">when true, indicates the value may not be null</param>
        /// <param name="propertyName">Name of the property.</param>
        protected ValidationResult ValidateValueIsExclusiveInRange(float? value, float minValue, float maxValue, bool required, string propertyName)
        {
            if (value.HasValue)
                return this.ValidateValueIsExclusiveInRange(value.Value, minValue, maxValue, propertyName);

            if (required)
                return ValidateValueIsRequired(value, propertyName);

            this[propertyName] = null;
            return ValidationResult.Success;
        }

        #endregion Range

        #endregion (protected methods) ValidateValue

        #region interface implementation IDataErrorInfo

        /// <summary>
        /// Gets the error.
        /// </summary>
        /// <returns>always returns an empty string, since we don't use this property</returns>
        public string Error
        {
            // Always empty. All messages are reported per property through the indexer.
            get { return string.Empty; }
        }

        /// <summary>
        /// Gets the <see cref="string"/> with the specified property name for the <see cref="DataErrorInfo.Errors"/> value.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>returns the error that was added to the <see cref="DataErrorInfo.Errors"/> with the specified <paramref name="propertyName"/> as key</returns>
        public virtual string this[string propertyName]
        {
            get
            {
                // A key that was never set reads as null, which means no error.
                return this.Errors.ContainsKey(propertyName) ? this.Errors[propertyName] : null;
            }
            protected set
            {
                // Writing null keeps the key. IsValid ignores null or whitespace entries. Raising
                // IsValid here refreshes its bindings after every validator call.
                this.Errors[propertyName] = value;
                this.NotifyOfPropertyChange(() => this.IsValid);
            }
        }

        #endregion interface implementation IDataErrorInfo

        /// <summary>
        /// Gets or sets the <see cref="Dictionary"/> containing the key and error message of validations that failed.
        /// </summary>
        /// <value>The errors.</value>
        protected IDictionary<string, string> Errors { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance's validations were succesfull.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance's validations were successfull; otherwise, <c>false</c>.
        /// </value>
        public virtual bool IsValid
        {
            get
            {
                // Valid when every stored message is null, empty or whitespace.
                return this.Errors.Count(kp => !string.IsNullOrWhiteSpace(kp.Value)) == 0;
            }
        }
    }
}
