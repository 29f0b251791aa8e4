/*
 * Adds a loose email-format check to strings.
 */
using System.Text.RegularExpressions;

namespace NORDALIO.Core.BusinessLogic.Extensions
{
    public static class StringExtensions
    {
        public static bool IsValidEmail(this string text)
        {
            return !string.IsNullOrWhiteSpace(text) && Regex.IsMatch(text, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }
    }
}
