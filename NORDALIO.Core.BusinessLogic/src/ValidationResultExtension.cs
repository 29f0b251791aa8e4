/*
 * Turns a validation result into an observable dictionary keyed by each error's target text.
 * Several errors for one target are merged into a single newline-separated string.
 */
using System;
using MvvmValidation;

namespace NORDALIO.Core.BusinessLogic.Helpers
{
    public static class ValidationResultExtension
    {
        public static ObservableDictionary<string, string> AsObservableDictionary(this ValidationResult result)
        {
            var dictionary = new ObservableDictionary<string, string>();

            foreach (ValidationError item in result.ErrorList)
            {
                string key = item.Target.ToString();
                string value = item.ErrorText;

                if (dictionary.ContainsKey(key))
                {
                    // Later errors are appended after a newline in list order. For example, the
                    // errors Required and Too short on one target give Required, a newline, then
                    // Too short.
                    dictionary[key] = dictionary[key] + Environment.NewLine + value;
                }
                else
                {
                    dictionary[key] = value;
                }
            }

            return dictionary;
        }
    }
}
