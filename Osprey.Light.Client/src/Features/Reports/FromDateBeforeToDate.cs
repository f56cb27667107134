/*
 * Validates a report's date range as a whole by reading both dates from the view model being
 * validated rather than from the decorated value. It rejects a start after the end, or a span over
 * 180 days, and attaches either error to the decorated member's name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Features.Reports
{
    public class FromDateBeforeToDate : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // The value argument is ignored because the check needs both dates, not just the
            // decorated property.
            ReportViewModel viewModel = validationContext.ObjectInstance as ReportViewModel;

            // A DateTo still at DateTime.MinValue counts as unset and skips the ordering check.
            if (viewModel.DateTo != DateTime.MinValue && viewModel.DateFrom > viewModel.DateTo)
            {
                string errorMessage = string.Format(ApplicationStrings.Report_DateFrom_Before_DateTo_Validation_Message,
                                                    ApplicationStrings.Report_DateFrom_Label_Content,
                                                    ApplicationStrings.Report_DateTo_Label_Content);

                return new ValidationResult(errorMessage, new[] { validationContext.MemberName });
            }

            // An unset DateTo gives a negative span, so it passes here too. A span of 180.5 days
            // fails, while exactly 180 passes.
            if ((viewModel.DateTo - viewModel.DateFrom).TotalDays > 180) // 180 days equals approx. 6 months
            {
                string errorMessage = string.Format(ApplicationStrings.Report_DateRange_Limit_Validation_Message,
                                                    180,
                                                    (viewModel.DateTo - viewModel.DateFrom).TotalDays);

                return new ValidationResult(errorMessage, new[] { validationContext.MemberName });

            }

            // Success is reached only when neither check fails.
            return ValidationResult.Success;
        }
    }

}
