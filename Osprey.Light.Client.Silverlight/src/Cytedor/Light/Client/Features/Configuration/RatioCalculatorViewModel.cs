/*
 * Dialog model that takes three optional numbers, requires each of them, and computes A divided by
 * B, times C. Every setter revalidates its own property and then re-raises CanApply, which mirrors
 * the base model's IsValid. Apply sets IsSuccess before closing, so a confirmed close can be told
 * apart from Cancel.
 */
using System.ComponentModel.Composition;
using System.ComponentModel.DataAnnotations;
using Osprey.Common.Framework;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Features.Configuration
{
    /// <summary>
    /// NonShared gives each import its own instance, so values entered earlier do not carry into a
    /// new dialog.
    /// </summary>
    [Export(typeof(RatioCalculatorViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class RatioCalculatorViewModel : NotifyDataErrorInfoModel
    {
        /// <summary>
        /// All three start null, so the inputs are invalid until each one is filled in.
        /// </summary>
        private float? _a, _b, _c;

        public RatioCalculatorViewModel()
        {
            DisplayName = ApplicationStrings.ConfigCalculateRatioTitle;
        }

        #region Public Functions

        [CustomValidation(typeof(RatioCalculatorValidation), "ValidateRequiredA")]
        public float? A
        {
            get { return _a; }
            set {
                _a = value;
                ValidateNotifyOfPropertyChange(() => A);
                // CanApply is raised after validation so that it reads the updated IsValid.
                NotifyOfPropertyChange(() => CanApply);
            }
        }

        [CustomValidation(typeof(RatioCalculatorValidation), "ValidateRequiredB")]
        public float? B
        {
            get { return _b; }
            set {
                _b = value;
                ValidateNotifyOfPropertyChange(() => B);
                NotifyOfPropertyChange(() => CanApply);
            }
        }

        [CustomValidation(typeof(RatioCalculatorValidation), "ValidateRequiredC")]
        public float? C
        {
            get { return _c; }
            set { 
                _c = value;
                ValidateNotifyOfPropertyChange(() => C);
                NotifyOfPropertyChange(() => CanApply);
            }
        }

        public bool CanApply 
        { get { return IsValid; } }

        public float Result
        {
            get 
            {
                // Any missing input yields 0. For example, A=200, B=5, C=1 gives 40.
                if (!A.HasValue)
                    return 0;

                if (!B.HasValue)
                    return 0;

                if (!C.HasValue)
                    return 0;

                // Float division does not throw: B=0 gives infinity, or NaN when A is also 0. The
                // validators only check that each value is present.
                return (A.Value / B.Value) * C.Value;
            }
        }

        public bool IsSuccess
        { get; set; }

        public void Apply()
        {
            // Nothing here sets this back to false, so it stays true for the life of this instance
            // once Apply is called.
            IsSuccess = true;

            TryClose();
        }

        public void Cancel()
        {
            TryClose();
        }

        #endregion
    }

    #region Validation

    public class RatioCalculatorValidation
    {
        /// <summary>
        /// A present value passes whatever its size, and the failure message names the field
        /// through a resource string.
        /// </summary>
        public static ValidationResult ValidateRequiredA(float? a)
        {
            if (a.HasValue)
                return ValidationResult.Success;

            return new ValidationResult(string.Format("The {0} field is required", ApplicationStrings.ConfigCalculateRatioPrimaryCT));
        }

        public static ValidationResult ValidateRequiredB(float? b)
        {
            if (b.HasValue)
                return ValidationResult.Success;

            return new ValidationResult(string.Format("The {0} field is required", ApplicationStrings.ConfigCalculateRatioPrimaryCT));
        }

        public static ValidationResult ValidateRequiredC(float? c)
        {
            if (c.HasValue)
                return ValidationResult.Success;

            return new ValidationResult(string.Format("The {0} field is required", ApplicationStrings.ConfigCalculateRatioCurrentTransducer));
        }
    }

    #endregion
}
