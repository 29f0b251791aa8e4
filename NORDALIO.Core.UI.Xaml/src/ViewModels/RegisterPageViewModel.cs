/*
 * Collects a new account's user name, email and password, checks them locally, and asks the server
 * to register them. On success it moves the menu's content to the login page and opens the access
 * popup with the registration-complete type. ShowErrors is public and static so the profile page
 * can reuse it to turn a validation result into one alert.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Acr.UserDialogs;
using MvvmValidation;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Services.Contracts;
using NORDALIO.Core.UI.Xaml.Extensions;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class RegisterPageViewModel : ViewModelBase
    {
        private readonly IApiService _apiService;
        private string _username;
        private string _email;
        private string _password;

        public RegisterPageViewModel(INavigationService navigationService, IApiService apiService)
            : base(navigationService)
        {
            _apiService = apiService;
        }

        public string Username
        {
            get => _username;
            set => SetProperty(ref _username, value);
        }

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        /// <summary>
        /// The rules need a non-blank user name, an email that passes IsValidEmail, and a password
        /// of at least MinPasswordLength characters. For a null password, Password?.Length is null,
        /// and a null compared with &gt;= gives false, so the rule fails instead of throwing.
        /// </summary>
        public ICommand RegisterCommand => new SingleExecutionCommand(async () =>
        {
            var validator = new ValidationHelper();
            validator.AddRule(nameof(Username), () => RuleResult.Assert(!string.IsNullOrWhiteSpace(Username), "User name is required"));
            validator.AddRule(nameof(Email), () => RuleResult.Assert(Email.IsValidEmail(), "Email address is not valid"));
            validator.AddRule(nameof(Password), () => RuleResult.Assert(Password?.Length >= ConstantHelper.MinPasswordLength, $"Password must have at least {ConstantHelper.MinPasswordLength} characters"));
            if (!ShowErrors(validator.ValidateAll()))
            {
                return;
            }

            // Any false from RegisterAsync is reported as a taken user name, and the user stays on
            // this page with the entered values.
            if (!await _apiService.RegisterAsync(Username, Email, Password))
            {
                UserDialogs.Instance.Alert("This user name is already taken");
                return;
            }

            // The login page is put in place before the popup is opened, so the popup appears over
            // the login page.
            await NavigationService.NavigateFromMenuAsync<NavigationPageViewModel, LoginPageViewModel>();
            await OpenAccessPopupAsync(ConstantHelper.RegistrationCompletePopup);
        });

        /// <summary>
        /// Tells the user every rule that failed; true when none did.
        /// </summary>
        public static bool ShowErrors(ValidationResult result)
        {
            // Each failed rule's message goes on its own line. For example, a blank user name and
            // a short password give one alert with two lines.
            if (!result.IsValid)
            {
                UserDialogs.Instance.Alert(string.Join(Environment.NewLine, result.AsObservableDictionary().Values));
            }

            return result.IsValid;
        }
    }
}
