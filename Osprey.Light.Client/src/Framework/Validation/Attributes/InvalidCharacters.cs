/*
 * Validation attribute that rejects a field or property whose text contains any of nine
 * characters: backslash, slash, colon, asterisk, question mark, double quote, less-than,
 * greater-than or pipe. A null value passes. Every offending character is collected in the fixed
 * order of the array and reported together in one message that names the member.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Osprey.Light.Client.Framework.Validation.Attributes
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class InvalidCharacters : ValidationAttribute
    {
        protected override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            if (value != null)
            {
                char[] invalidCharacters = { '\\', '/', ':', '*', '?', '\"', '<', '>', '|' };
                List<string> foundInvalidCharacters = new List<string>();

                foreach (char invalidCharacter in invalidCharacters)
                {
                    // The text checked is value.ToString(), so non-string values are validated by
                    // their string form.
                    if (value.ToString().Contains(invalidCharacter.ToString()))
                    {
                        foundInvalidCharacters.Add(invalidCharacter.ToString());
                    }
                }

                if (foundInvalidCharacters.Count > 0)
                {
                    // Each character is listed once however often it occurs; for a member named
                    // Title, "a:b*c:" yields "The Title field may not contain ':*'."
                    string invalidCharactersString = string.Concat(foundInvalidCharacters.ToArray());
                    // Passing the member name as the member list ties the error to that property.
                    var result = new ValidationResult(string.Format("The {0} field may not contain '{1}'.", validationContext.MemberName, invalidCharactersString), new[] { validationContext.MemberName });
                    return result;
                }
            }
            return ValidationResult.Success;
        }
    }
}
