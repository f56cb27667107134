/*
 * Dialog model that takes three optional numbers, requires each through a named static check in
 * RatioCalculatorValidation, and exposes their ratio A / B × C as Result. Each setter stores the
 * value, revalidates that property and then raises CanApply, which mirrors the base class's
 * IsValid, so the apply action follows the current errors. Apply and Cancel both close the dialog,
 * and only Apply sets IsSuccess, which leaves IsSuccess as the only way to tell the two apart
 * after closing.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using Osprey.Common.Framework;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// The MEF export is NonShared, so each import gets a new instance and values typed into an
    /// earlier dialog do not carry over.
    /// </summary>
    [Export(typeof(RatioCalculatorViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RatioCalculatorViewModel : NotifyDataErrorInfoModel
    {
        private float? _a;
        private float? _b;
        private float? _c;

        public RatioCalculatorViewModel()
        {
            DisplayName = ApplicationStrings.ConfigCalculateRatioTitle;
        }

        /// <summary>
        /// The validation method is named by string, so renaming a method in
        /// RatioCalculatorValidation without updating this string breaks the check only at run
        /// time.
        /// </summary>
        [CustomValidation(typeof(RatioCalculatorValidation), "ValidateRequiredA")]
        public float? A
        {
            get { return _a; }
            set
            {
                _a = value;
                ValidateNotifyOfPropertyChange(() => A);
                NotifyOfPropertyChange(() => CanApply);
            }
        }

        [CustomValidation(typeof(RatioCalculatorValidation), "ValidateRequiredB")]
        public float? B
        {
            get { return _b; }
            set
            {
                _b = value;
                ValidateNotifyOfPropertyChange(() => B);
                NotifyOfPropertyChange(() => CanApply);
            }
        }

        [CustomValidation(typeof(RatioCalculatorValidation), "ValidateRequiredC")]
        public float? C
        {
            get { return _c; }
            set
            {
                _c = value;
                ValidateNotifyOfPropertyChange(() => C);
                NotifyOfPropertyChange(() => CanApply);
            }
        }

        public bool CanApply
        {
            get { return IsValid; }
        }

        public float Result
        {
            // The formula is evaluated left to right as (A / B) * C, so A = 200, B = 5 and C = 1
            // give 40. Any null input yields 0, and B = 0 gives float infinity or NaN instead of
            // an exception.
            get { return (A.HasValue && B.HasValue && C.HasValue) ? A.Value / B.Value * C.Value : 0; }
        }

        public bool IsSuccess { get; set; }

        public void Apply()
        {
            IsSuccess = true;
            TryClose();
        }

        public void Cancel()
        {
            TryClose();
        }
    }

    /// <summary>
    /// Each method returns Success for a non-null value and otherwise an error message built from a
    /// resource label. Zero and negative values pass.
    /// </summary>
    public class RatioCalculatorValidation
    {
        public static ValidationResult ValidateRequiredA(float? a)
        {
            if (a != null)
            {
                return ValidationResult.Success;
            }

            return new ValidationResult(string.Format("The {0} field is required", 
                                                       ApplicationStrings.ConfigCalculateRatioPrimaryCT));
        }

        public static ValidationResult ValidateRequiredB(float? b)
        {
            if (b != null)
            {
                return ValidationResult.Success;
            }

            return new ValidationResult(string.Format("The {0} field is required",
                                                       ApplicationStrings.ConfigCalculateRatioPrimaryCT));
        }

        public static ValidationResult ValidateRequiredC(float? c)
        {
            if (c != null)
            {
                return ValidationResult.Success;
            }

            return new ValidationResult(string.Format("The {0} field is required",
                                                       ApplicationStrings.ConfigCalculateRatioCurrentTransducer));
        }
    }
}
