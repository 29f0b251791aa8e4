// Stand-in for the MvvmValidation package: rules added per target, validated all at once.
using System;
using System.Collections.Generic;
using System.Linq;

namespace MvvmValidation
{
    public class RuleResult
    {
        public bool IsValid { get; private set; }
        public string Error { get; private set; }

        public static RuleResult Valid() => new RuleResult { IsValid = true };
        public static RuleResult Invalid(string error) => new RuleResult { Error = error };
        public static RuleResult Assert(bool condition, string error) => condition ? Valid() : Invalid(error);
    }

    public class ValidationError
    {
        public ValidationError(string errorText, object target)
        {
            ErrorText = errorText;
            Target = target;
        }

        public string ErrorText { get; }
        public object Target { get; }
    }

    public class ValidationResult
    {
        public ValidationResult(IEnumerable<ValidationError> errors)
        {
            ErrorList = errors.ToList();
        }

        public IList<ValidationError> ErrorList { get; }
        public bool IsValid => ErrorList.Count == 0;
    }

    public class ValidationHelper
    {
        private readonly List<(object Target, Func<RuleResult> Rule)> _rules = new List<(object, Func<RuleResult>)>();

        public void AddRule(object target, Func<RuleResult> validateDelegate)
        {
            _rules.Add((target, validateDelegate));
        }

        public ValidationResult ValidateAll()
        {
            return new ValidationResult(_rules
                .Select(rule => (rule.Target, Result: rule.Rule()))
                .Where(rule => !rule.Result.IsValid)
                .Select(rule => new ValidationError(rule.Result.Error, rule.Target)));
        }
    }
}
