/*
 * Runs the app's first screen. Without internet it shows the no-connection alert and waits for
 * Retry. Otherwise it may log in with stored credentials, then resets navigation to the menu,
 * navigation page and programs page. If the user has never answered whether they are new to yoga,
 * a first-run popup follows. Initialize and RetryCommand both run StartAsync, so a retry repeats
 * the whole sequence.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Services.Contracts;
using NORDALIO.Core.UI.Xaml.Extensions;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class StartupPageViewModel : ViewModelBase
    {
        private readonly IApiService _apiService;
        private bool _isLoading;
        private bool _displayLoadingText;
        private bool _isNoInternetAlertVisible;

        public StartupPageViewModel(INavigationService navigationService, IApiService apiService)
            : base(navigationService)
        {
            _apiService = apiService;
        }

        public bool IsLoading
        {
            get => _isLoading;
            set => SetProperty(ref _isLoading, value);
        }

        public bool DisplayLoadingText
        {
            get => _displayLoadingText;
            set => SetProperty(ref _displayLoadingText, value);
        }

        public bool IsNoInternetAlertVisible
        {
            get => _isNoInternetAlertVisible;
            set => SetProperty(ref _isNoInternetAlertVisible, value);
        }

        public ICommand RetryCommand => new SingleExecutionCommand(StartAsync);

        public override async void Initialize(INavigationParameters parameters)
        {
            await StartAsync();
        }

        private async Task StartAsync()
        {
            // A single read of IsInternetConnectivity decides both the alert and the early return.
            // The base class keeps that flag current from connectivity events.
            IsNoInternetAlertVisible = !IsInternetConnectivity;
            if (IsNoInternetAlertVisible)
            {
                return;
            }

            IsLoading = true;
            DisplayLoadingText = true;
            // Auto-login needs the setting on and both stored credentials non-empty. A null result
            // means the login failed; Settings is then left untouched and startup continues to the
            // menu anyway.
            if (Settings.LoginAutomatically && !string.IsNullOrEmpty(Settings.Username) && !string.IsNullOrEmpty(Settings.Password))
            {
                var result = await _apiService.LoginAsync(Settings.Username, Settings.Password);
                if (result != null)
                {
                    StoreLogin(Settings.Username, result);
                }
            }

            // IsLoading is cleared before navigating, whether or not a login was tried or
            // succeeded.
            IsLoading = false;
            // The leading slash makes this an absolute Prism navigation, which replaces the
            // startup page instead of stacking the menu above it.
            await NavigationService.NavigateAsync("/MenuPage/NavigationPage/ProgramsPage");
            // This is pushed over the programs page just shown, and only while IsNewToYoga has
            // never been given a value.
            if (Settings.IsNewToYoga == null)
            {
                await NavigationService.NavigateAsync(NavigationExtensions.PageName<InitialPopupPageViewModel>());
            }
        }
    }
}
