using System.Linq;

namespace Osprey.Light.Services
{
    /// <summary>
    /// Rates a password set on an instrument user, for the log (SetUserAuthentication).
    /// </summary>
    public static class SecurityHelper
    {
        public enum PasswordStrength
        {
            Blank,
            Weak,
            Medium,
            Strong
        }

        /// <summary>
        /// Strong: at least 8 characters with lower and upper case letters, digits and other characters;
        /// Medium: at least 8 characters with three of those four kinds; Weak otherwise; Blank when empty.
        /// </summary>
        public static PasswordStrength GetPasswordStrength(string password)
        {
            if (string.IsNullOrEmpty(password))
                return PasswordStrength.Blank;

            var kinds = (password.Any(char.IsLower) ? 1 : 0) + (password.Any(char.IsUpper) ? 1 : 0) +
                        (password.Any(char.IsDigit) ? 1 : 0) + (password.Any(c => !char.IsLetterOrDigit(c)) ? 1 : 0);
            if (password.Length >= 8 && kinds == 4)
                return PasswordStrength.Strong;
            if (password.Length >= 8 && kinds == 3)
                return PasswordStrength.Medium;
            return PasswordStrength.Weak;
        }
    }
}
