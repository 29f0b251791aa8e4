/*
 * Loads the logged-in user's profile when the page is initialized and lets the user save edits or
 * leave for the programs page. Saving checks four fields and shows every failed rule in one alert
 * through RegisterPageViewModel.ShowErrors. It calls UpdateUserAsync only when all four rules
 * pass, and confirms the save only when the server returns true.
 */
using System.Windows.Input;
using Acr.UserDialogs;
using MvvmValidation;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Models.Views;
using NORDALIO.Core.BusinessLogic.Services.Contracts;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class ProfilePageViewModel : ViewModelBase
    {
        private readonly IApiService _apiService;
        private UserModel _userModel;

        public ProfilePageViewModel(INavigationService navigationService, IApiService apiService)
            : base(navigationService)
        {
            _apiService = apiService;
        }

        public UserModel UserModel
        {
            get => _userModel;
            set => SetProperty(ref _userModel, value);
        }

        /// <summary>
        /// Each read of this property builds a new command. The rule lambdas read UserModel when
        /// ValidateAll runs, so they check the current edits, and they need UserModel to be loaded
        /// by then. The &amp;&amp; stops at the first false, so a failed validation never reaches
        /// the server.
        /// </summary>
        public ICommand AcceptCommand => new SingleExecutionCommand(async () =>
        {
            var validator = new ValidationHelper();
            validator.AddRule(nameof(UserModel.DisplayName), () => RuleResult.Assert(!string.IsNullOrWhiteSpace(UserModel.DisplayName), "Display Name is required"));
            validator.AddRule(nameof(UserModel.Email), () => RuleResult.Assert(UserModel.Email.IsValidEmail(), "Email Address is not valid"));
            validator.AddRule(nameof(UserModel.FirstName), () => RuleResult.Assert(!string.IsNullOrWhiteSpace(UserModel.FirstName), "First Name is required"));
            validator.AddRule(nameof(UserModel.LastName), () => RuleResult.Assert(!string.IsNullOrWhiteSpace(UserModel.LastName), "Last Name is required"));
            if (RegisterPageViewModel.ShowErrors(validator.ValidateAll()) && await _apiService.UpdateUserAsync(UserModel))
            {
                UserDialogs.Instance.Alert("Your profile has been saved");
            }
        });

        /// <summary>
        /// GoHomeAsync replaces the content with the programs page, so edits that were not saved
        /// are simply left behind.
        /// </summary>
        public ICommand CancelCommand => new SingleExecutionCommand(GoHomeAsync);

        /// <summary>
        /// Initialize is async void, so Prism continues before the user arrives. UserModel stays
        /// null until GetUserAsync completes, and setting it then raises the change that fills the
        /// bound fields.
        /// </summary>
        public override async void Initialize(INavigationParameters parameters)
        {
            UserModel = await _apiService.GetUserAsync();
        }
    }
}
