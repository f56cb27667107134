/*
 * Base view model, a Caliburn.Micro Screen, that reports validation errors per property through
 * IDataErrorInfo. Messages are kept in a dictionary keyed by property name. Each ValidateValueIs
 * helper checks a value and writes a localized message, or null, through the protected indexer,
 * which also raises a change for IsValid. Each helper returns ValidationResult.Success or a result
 * with an empty message, and RunValidators chains them up to the first failure. The nullable
 * overloads run the bound check when a value exists, record a required error when a missing value
 * is required, and otherwise clear the entry. IsValid counts the entries that still hold text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Framework.UI
{
    public class DataErrorInfo : Screen, IDataErrorInfo
    {
        /// <summary>
        /// Maps property name to its current message; a null, empty or whitespace value means no
        /// error. Entries are only ever added or overwritten, never removed.
        /// </summary>
        protected IDictionary<string, string> Errors { get; set; }

        public DataErrorInfo()
        {
            Errors = new Dictionary<string, string>();
        }

        /// <summary>
        /// Runs the DataAnnotations attributes of the property named by the lambda, for example ()
        /// =&gt; Name gives "Name", against the supplied value rather than the stored one. The
        /// result list is dropped and Errors is not touched, so only the returned bool reports the
        /// outcome.
        /// </summary>
        protected bool Validate<TProperty>(object value, Expression<Func<TProperty>> property)
        {
            var member = property.GetMemberInfo();

            var results = new List<ValidationResult>();

            // The context's instance is this object, so attributes that inspect the owning object
            // see the view model itself.
            var flag = Validator.TryValidateProperty(value, new ValidationContext(this, null, null) { MemberName = member.Name }, results);

            return flag;
        }

        /// <summary>
        /// Validators are passed as delegates so that the ones after the first failure never run,
        /// and their Errors entries keep whatever they held before. For example, RunValidators(()
        /// =&gt; ValidateValueIsRequired(x, "A"), () =&gt; ValidateValueIsGreaterThan(...)) stops
        /// after the first check when x is null. With no validators the result is Success.
        /// </summary>
        protected static ValidationResult RunValidators(params Func<ValidationResult>[] validators)
        {
            foreach (var validate in validators)
            {
                var result = validate();
                // The helpers return ValidationResult.Success itself on a pass, so this reference
                // comparison recognises a pass.
                if (result != ValidationResult.Success)
                    return result;
            }

            return ValidationResult.Success;
        }

        /// <summary>
        /// Only null fails; an empty string or zero counts as present.
        /// </summary>
        protected ValidationResult ValidateValueIsRequired(object value, string propertyName)
        {
            string error = value == null ? ApplicationStrings.DataErrorinfo_ErrorValueIsRequired : null;
            this[propertyName] = error;

            // The failure result carries an empty message; the text the user sees lives only in
            // Errors.
            return error == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        /// <summary>
        /// The inverse check: any non-null value fails, including an empty string.
        /// </summary>
        protected ValidationResult ValidateValueIsEmpty(object value, string propertyName)
        {
            string error = value != null ? ApplicationStrings.DataErrorInfo_ErrorValueIsEmpty : null;
            this[propertyName] = error;

            return error == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        /// <summary>
        /// Strict comparison: with minValue 5, the value 5 fails and 5.1 passes. The message
        /// formats the value as {0} and the bound as {1}.
        /// </summary>
        protected ValidationResult ValidateValueIsGreaterThan(float value, float minValue, string propertyName)
        {
            string error = value > minValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsGreaterThan, value, minValue);
            this[propertyName] = error;

            return error == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        /// <summary>
        /// Three outcomes: a value runs the bound check; a missing value records the required
        /// message when required is set; otherwise any earlier message for the property is cleared.
        /// </summary>
        protected ValidationResult ValidateValueIsGreaterThan(float? value, float minValue, bool required, string propertyName)
        {
            if (value.HasValue)
            {
                return ValidateValueIsGreaterThan(value.Value, minValue, propertyName);
            }
            else
            {
                if (required)
                {
                    // value is null here, so this call always fails and stores the required
                    // message.
                    return ValidateValueIsRequired(value, propertyName);
                }
                else
                {
                    // Clears a message left from an earlier check, so an optional field emptied by
                    // the user becomes valid again.
                    this[propertyName] = null;
                    return ValidationResult.Success;
                }
            }
        }

        /// <summary>
        /// Inclusive bound: with minValue 5, the value 5 passes and 4.9 fails.
        /// </summary>
        protected ValidationResult ValidateValueIsGreaterThanOrEqual(float value, float minValue, string propertyName)
        {
            string error = value >= minValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsGreaterThanOrEqual, value, minValue);
            this[propertyName] = error;

            return error == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        protected ValidationResult ValidateValueIsGreaterThanOrEqual(float? value, float minValue, bool required, string propertyName)
        {
            if (value.HasValue)
            {
                return ValidateValueIsGreaterThanOrEqual(value.Value, minValue, propertyName);
            }
            else
            {
                if (required)
                {
                    return ValidateValueIsRequired(value, propertyName);
                }
                else
                {
                    this[propertyName] = null;
                    return ValidationResult.Success;
                }
            }
        }

        /// <summary>
        /// Strict upper bound: with maxValue 10, the value 10 fails.
        /// </summary>
        protected ValidationResult ValidateValueIsSmallerThan(float value, float maxValue, string propertyName)
        {
            string error = value < maxValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsSmallerThan, value, maxValue);
            this[propertyName] = error;

            return error == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        protected ValidationResult ValidateValueIsSmallerThan(float? value, float maxValue, bool required, string propertyName)
        {
            if (value.HasValue)
            {
                return ValidateValueIsSmallerThan(value.Value, maxValue, propertyName);
            }
            else
            {
                if (required)
                {
                    return ValidateValueIsRequired(value, propertyName);
                }
                else
                {
                    this[propertyName] = null;
                    return ValidationResult.Success;
                }
            }
        }

        /// <summary>
        /// With maxValue 10, the value 10 passes and 10.1 fails.
        /// </summary>
        protected ValidationResult ValidateValueIsSmallerThanOrEqual(float value, float maxValue, string propertyName)
        {
            string error = value <= maxValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsSmallerThanOrEqual, value, maxValue);
            this[propertyName] = error;

            return error == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        protected ValidationResult ValidateValueIsSmallerThanOrEqual(float? value, float maxValue, bool required, string propertyName)
        {
            if (value.HasValue)
            {
                return ValidateValueIsSmallerThanOrEqual(value.Value, maxValue, propertyName);
            }
            else
            {
                if (required)
                {
                    return ValidateValueIsRequired(value, propertyName);
                }
                else
                {
                    this[propertyName] = null;
                    return ValidationResult.Success;
                }
            }
        }

        /// <summary>
        /// Both ends are accepted, so the range 0 to 10 passes 0 and 10. NaN fails every
        /// comparison, so it always lands in the error branch.
        /// </summary>
        protected ValidationResult ValidateValueIsInclusiveInRange(float value, float minValue, float maxValue, string propertyName)
        {
            string error = value >= minValue && value <= maxValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsInclusiveInRange, value, minValue, maxValue);
            this[propertyName] = error;

            return error == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        /// <summary>
        /// A null or empty value leaves error as string.Empty, which is stored but counts as no
        /// error both in the return test and in IsValid. The length must be strictly below
        /// maxLength: with 10, a 10-character string fails, and the message gets the limit as {0}
        /// and the actual length as {1}.
        /// </summary>
        protected ValidationResult ValidateValueIsExclusiveShorterThan(string value, int maxLength, string propertyName)
        {
            string error = string.Empty;

            if (!string.IsNullOrEmpty(value))
            {
                error = value.Length < maxLength ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsExclusiveShorterThan, maxLength, value.Length);
            }

            this[propertyName] = error;

            // IsNullOrEmpty rather than a null test, because of the string.Empty default above.
            return string.IsNullOrEmpty(error) ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        protected ValidationResult ValidateValueIsInclusiveInRange(float? value, float minValue, float maxValue, bool required, string propertyName)
        {
            if (value.HasValue)
            {
                return ValidateValueIsInclusiveInRange(value.Value, minValue, maxValue, propertyName);
            }
            else
            {
                if (required)
                {
                    return ValidateValueIsRequired(value, propertyName);
                }
                else
                {
                    this[propertyName] = null;
                    return ValidationResult.Success;
                }
            }
        }

        /// <summary>
        /// Both ends are rejected, so the range 0 to 10 fails 0 and 10 and passes 0.5.
        /// </summary>
        protected ValidationResult ValidateValueIsExclusiveInRange(float value, float minValue, float maxValue, string propertyName)
        {
            string error = value > minValue && value < maxValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsExclusiveInRange, value, minValue, maxValue);
            this[propertyName] = error;

            return error == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        /// <summary>
        /// Same three outcomes as the other nullable overloads: a bound check, a required error, or
        /// a cleared entry.
        /// </summary>
        protected ValidationResult ValidateValueIsExclusiveInRange(float? value, float minValue, float maxValue, bool required, string propertyName)
        {
            if (value.HasValue)
            {
                return ValidateValueIsExclusiveInRange(value.Value, minValue, maxValue, propertyName);
            }
            else
            {
                if (required)
                {
                    return ValidateValueIsRequired(value, propertyName);
                }
                else
                {
                    this[propertyName] = null;
                    return ValidationResult.Success;
                }
            }
        }


        /// <summary>
        /// The double overloads mirror the float ones, with the same resource messages and the same
        /// null handling.
        /// </summary>
        protected ValidationResult ValidateValueIsGreaterThan(double value, double minValue, string propertyName)
        {
            string error = value > minValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsGreaterThan, value, minValue);
            this[propertyName] = error;

            return error == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        /// <summary>
        /// A missing value that is required gets the required message; an optional one has its
        /// entry cleared.
        /// </summary>
        protected ValidationResult ValidateValueIsGreaterThan(double? value, double minValue, bool required, string propertyName)
        {
            if (value.HasValue)
            {
                return ValidateValueIsGreaterThan(value.Value, minValue, propertyName);
            }
            else
            {
                if (required)
                {
                    return ValidateValueIsRequired(value, propertyName);
                }
                else
                {
                    this[propertyName] = null;
                    return ValidationResult.Success;
                }
            }
        }

        /// <summary>
        /// With minValue 0, the value 0 passes and -0.1 fails.
        /// </summary>
        protected ValidationResult ValidateValueIsGreaterThanOrEqual(double value, double minValue, string propertyName)
        {
            string error = value >= minValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsGreaterThanOrEqual, value, minValue);
            this[propertyName] = error;

            return error == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        protected ValidationResult ValidateValueIsGreaterThanOrEqual(double? value, double minValue, bool required, string propertyName)
        {
            if (value.HasValue)
            {
                return ValidateValueIsGreaterThanOrEqual(value.Value, minValue, propertyName);
            }
            else
            {
                if (required)
                {
                    return ValidateValueIsRequired(value, propertyName);
                }
                else
                {
                    this[propertyName] = null;
                    return ValidationResult.Success;
                }
            }
        }

        /// <summary>
        /// Strict upper bound for doubles; a value equal to maxValue fails.
        /// </summary>
        protected ValidationResult ValidateValueIsSmallerThan(double value, double maxValue, string propertyName)
        {
            string error = value < maxValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsSmallerThan, value, maxValue);
            this[propertyName] = error;

            return error == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        protected ValidationResult ValidateValueIsSmallerThan(double? value, double maxValue, bool required, string propertyName)
        {
            if (value.HasValue)
            {
                return ValidateValueIsSmallerThan(value.Value, maxValue, propertyName);
            }
            else
            {
                if (required)
                {
                    return ValidateValueIsRequired(value, propertyName);
                }
                else
                {
                    this[propertyName] = null;
                    return ValidationResult.Success;
                }
            }
        }

        /// <summary>
        /// Inclusive upper bound for doubles; a value equal to maxValue passes.
        /// </summary>
        protected ValidationResult ValidateValueIsSmallerThanOrEqual(double value, double maxValue, string propertyName)
        {
            string error = value <= maxValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsSmallerThanOrEqual, value, maxValue);
            this[propertyName] = error;

            return error == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        protected ValidationResult ValidateValueIsSmallerThanOrEqual(double? value, double maxValue, bool required, string propertyName)
        {
            if (value.HasValue)
            {
                return ValidateValueIsSmallerThanOrEqual(value.Value, maxValue, propertyName);
            }
            else
            {
                if (required)
                {
                    return ValidateValueIsRequired(value, propertyName);
                }
                else
                {
                    this[propertyName] = null;
                    return ValidationResult.Success;
                }
            }
        }

        /// <summary>
        /// Inclusive range for doubles; NaN fails here as well because every comparison with it is
        /// false.
        /// </summary>
        protected ValidationResult ValidateValueIsInclusiveInRange(double value, double minValue, double maxValue, string propertyName)
        {
            string error = value >= minValue && value <= maxValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsInclusiveInRange, value, minValue, maxValue);
            this[propertyName] = error;

            return error == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        protected ValidationResult ValidateValueIsInclusiveInRange(double? value, double minValue, double maxValue, bool required, string propertyName)
        {
            if (value.HasValue)
            {
                return ValidateValueIsInclusiveInRange(value.Value, minValue, maxValue, propertyName);
            }
            else
            {
                if (required)
                {
                    return ValidateValueIsRequired(value, propertyName);
                }
                else
                {
                    this[propertyName] = null;
                    return ValidationResult.Success;
                }
            }
        }

        /// <summary>
        /// Exclusive range for doubles; values equal to either bound fail.
        /// </summary>
        protected ValidationResult ValidateValueIsExclusiveInRange(double value, double minValue, double maxValue, string propertyName)
        {
            string error = value > minValue && value < maxValue ? null : string.Format(ApplicationStrings.DataErrorInfo_ErrorValueIsExclusiveInRange, value, minValue, maxValue);
            this[propertyName] = error;

            return error == null ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        protected ValidationResult ValidateValueIsExclusiveInRange(double? value, double minValue, double maxValue, bool required, string propertyName)
        {
            if (value.HasValue)
            {
                return ValidateValueIsExclusiveInRange(value.Value, minValue, maxValue, propertyName);
            }
            else
            {
                if (required)
                {
                    return ValidateValueIsRequired(value, propertyName);
                }
                else
                {
                    this[propertyName] = null;
                    return ValidationResult.Success;
                }
            }
        }

        /// <summary>
        /// Always empty, so no object-level error is ever reported; only per-property messages from
        /// the indexer reach the view.
        /// </summary>
        public string Error
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// The getter returns null for a property that was never validated. Writes are protected,
        /// so only this class and subclasses set messages.
        /// </summary>
        public virtual string this[string propertyName]
        {
            get
            {
                return Errors.ContainsKey(propertyName) ? Errors[propertyName] : null;
            }
            protected set
            {
                // Adds or overwrites; storing null keeps the key but marks the property as valid.
                Errors[propertyName] = value;
                // Every write, even one that leaves the message unchanged, raises a change for
                // IsValid, so bindings on it re-evaluate the count.
                NotifyOfPropertyChange(() => IsValid);
            }
        }

        public virtual bool IsValid
        {
            get
            {
                // Counts only entries with visible text; for example {"A": null, "B": "", "C":
                // "Required"} gives 1, so IsValid is false.
                var numberOfErrors = Errors.Count(kp => !string.IsNullOrWhiteSpace(kp.Value));
                return (numberOfErrors == 0);
            }
        }
    }
}
