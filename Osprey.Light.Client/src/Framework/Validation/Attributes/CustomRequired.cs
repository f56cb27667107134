/*
 * A RequiredAttribute whose error message is the application's localized required-value text
 * instead of the framework default.
 */
using System.ComponentModel.DataAnnotations;
using Osprey.Light.Client.Assets.Resources;

namespace Osprey.Light.Client.Framework.Validation.Attributes
{
    public class CustomRequired : RequiredAttribute
    {
        public CustomRequired()
        {
            ErrorMessage = ApplicationStrings.DataErrorinfo_ErrorValueIsRequired;
        }
    }
}
