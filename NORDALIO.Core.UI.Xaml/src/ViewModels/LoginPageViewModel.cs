/*
 * Handles logging in, and also logging in to confirm an account deletion. Username and the
 * auto-login choice start from Settings. LoginCommand validates the input, calls the API, stores
 * the result and the chosen settings, and then goes one of three ways. A deletion request removes
 * the account, wipes stored login data and goes home. A login from the menu or with no origin goes
 * home. Any other origin is rebuilt inside a navigation page. After that navigation, an expired
 * access state opens the join popup. The downloads link is offered only without connectivity, and
 * its flag is re-raised on connectivity changes.
 */
using System;
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Models.Enums;
using NORDALIO.Core.BusinessLogic.Services.Contracts;
using NORDALIO.Core.UI.Xaml.Extensions;
using Xamarin.Forms;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class LoginPageViewModel : ViewModelBase
    {
        private readonly IApiService _apiService;
        /// <summary>
        /// These are read from Settings once, when the view model is built.
        /// </summary>
        private string _username = Settings.Username;
        private string _password;
        private bool _loginAutomatically = Settings.LoginAutomatically;
        private bool _isDeleteAccount;
        /// <summary>
        /// The view model type of the page that sent the user here, set by Initialize from the
        /// navigation parameters.
        /// </summary>
        private Type _navigatedFrom;

        public LoginPageViewModel(INavigationService navigationService, IApiService apiService)
            : base(navigationService)
        {
            _apiService = apiService;
            // CanGoToDownloads is derived from IsInternetConnectivity, so its change is raised
            // whenever that property changes.
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(IsInternetConnectivity))
                {
                    RaisePropertyChanged(nameof(CanGoToDownloads));
                }
            };
        }

        public string Username
        {
            get => _username;
            set => SetProperty(ref _username, value);
        }

        public string Password
        {
            get => _password;
            set => SetProperty(ref _password, value);
        }

        public bool LoginAutomatically
        {
            get => _loginAutomatically;
            set => SetProperty(ref _loginAutomatically, value);
        }

        public bool IsDeleteAccount
        {
            get => _isDeleteAccount;
            set => SetProperty(ref _isDeleteAccount, value);
        }

        public bool CanGoToDownloads => !IsInternetConnectivity;

        /// <summary>
        /// Shown only during a trial with days left; a trial at zero days hides it.
        /// </summary>
        public bool ShowTrialMessage => Settings.AccessState == AccessStateEnum.Trial && Settings.DaysRemaining > 0;

        public string TrialMessage => $"You have {Settings.DaysRemaining} days left in your free trial.";

        public ICommand AutoLoginTappedCommand => new SingleExecutionCommand(() => LoginAutomatically = !LoginAutomatically);

        public ICommand GoToDownloadsCommand => new SingleExecutionCommand(() => NavigationService.NavigateFromMenuAsync<NavigationPageViewModel, DownloadsPageViewModel>());

        public ICommand ForgotUsernameCommand => new SingleExecutionCommand(() => Device.OpenUri(new Uri(ConstantHelper.ForgotUsernameWebSite)));

        public ICommand ForgotPasswordCommand => new SingleExecutionCommand(() => Device.OpenUri(new Uri(ConstantHelper.ForgotPasswordWebSite)));

        public ICommand GoToRegisterCommand => new SingleExecutionCommand(() => NavigationService.NavigateAsync(NavigationExtensions.PageName<RegisterPageViewModel>()));

        public ICommand SkipCommand => new SingleExecutionCommand(GoHomeAsync);

        public ICommand LoginCommand => new SingleExecutionCommand(async () =>
        {
            // A whitespace-only username is rejected, while the password is rejected only when
            // empty.
            if (string.IsNullOrWhiteSpace(Username) || string.IsNullOrEmpty(Password))
            {
                UserDialogs.Instance.Alert("Please enter your user name and password");
                return;
            }

            var result = await _apiService.LoginAsync(Username, Password);
            // Null is the only result treated as a failure, and it is reported as wrong
            // credentials.
            if (result == null)
            {
                UserDialogs.Instance.Alert("The user name or password is wrong");
                return;
            }

            StoreLogin(Username, result);
            // Settings keeps the password only while LoginAutomatically is already on.
            Settings.LoginAutomatically = LoginAutomatically;
            Settings.Password = Password;

            // The account is deleted only after the entered credentials were accepted above.
            if (IsDeleteAccount)
            {
                await _apiService.DeleteAccountAsync();
                // Clears every stored login value, so no automatic login or token remains after
                // deletion.
                Settings.Username = string.Empty;
                Settings.PrivateAccessToken = string.Empty;
                Settings.AccessState = AccessStateEnum.Unknown;
                Settings.DaysRemaining = 0;
                Settings.LoginAutomatically = false;
                Settings.Password = string.Empty;
                Settings.NewUserReset();
                UserDialogs.Instance.Alert("Your account has been deleted");
                await GoHomeAsync();
                return;
            }

            // Example: from FavoritesPageViewModel the path becomes
            // "NavigationPage/FavoritesPage". The origin page is built again without parameters.
            if (_navigatedFrom == null || _navigatedFrom == typeof(MenuPageViewModel))
            {
                await GoHomeAsync();
            }
            else
            {
                await NavigationService.NavigateAsync($"{NavigationExtensions.PageName<NavigationPageViewModel>()}/{NavigationExtensions.PageName(_navigatedFrom)}");
            }

            // Checked after navigating, so the join popup opens over the page just reached.
            if (result.AccessState == AccessStateEnum.Expired)
            {
                await OpenAccessPopupAsync(ConstantHelper.JoinNowPopup);
            }
        });

        public override void Initialize(INavigationParameters parameters)
        {
            // The keys are the ones the senders use.
            IsDeleteAccount = parameters.ContainsKey("IsDeleteAccount") && (bool)parameters["IsDeleteAccount"];
            // A value that is not a Type gives null, so a successful login goes home.
            _navigatedFrom = parameters.ContainsKey(ConstantHelper.NavigatedFromParameter) ? parameters[ConstantHelper.NavigatedFromParameter] as Type : null;
        }
    }
}
