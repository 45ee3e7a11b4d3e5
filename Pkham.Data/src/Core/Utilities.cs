using System.Text.RegularExpressions;

namespace Core.Common
{
    public static class Utilities
    {
        /// <summary>
        /// True for one '@' with a name before it and a dotted domain after it, no spaces.
        /// </summary>
        public static bool ValidateEmail(string email)
        {
            return Regex.IsMatch(email ?? "", @"^[^@\s]+@[^@\s]+\.[^@\s.]+$");
        }
    }
}
