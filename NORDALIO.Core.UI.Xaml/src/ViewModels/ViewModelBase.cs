/*
 * Gives every page view model its navigation service, a title, a live internet flag and empty
 * Prism lifecycle hooks. It also holds shared flows: going home, opening the access popup,
 * requiring login, storing a login result, playing a video behind an access check, and opening a
 * program's details popup. Login and access state are read from and written to the static
 * Settings, so all view models see the same values. NavigationPageViewModel is an empty type used
 * as a type argument when navigation names are built from view model types.
 */
using System;
using System.Threading.Tasks;
using Prism.Mvvm;
using Prism.Navigation;
using Rg.Plugins.Popup.Services;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Models.Api;
using NORDALIO.Core.BusinessLogic.Models.Enums;
using NORDALIO.Core.BusinessLogic.Models.Views;
using NORDALIO.Core.UI.Xaml.Extensions;
using NORDALIO.Core.UI.Xaml.Views.TabletViews.ProgramListViews;
using Xamarin.Essentials;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class ViewModelBase : BindableBase, INavigationAware, IInitialize
    {
        private string _title;
        /// <summary>
        /// Seeded from the network state when the instance is created. Only NetworkAccess.Internet
        /// counts as true; values such as ConstrainedInternet or Local give false.
        /// </summary>
        private bool _isInternetConnectivity = Connectivity.NetworkAccess == NetworkAccess.Internet;

        protected INavigationService NavigationService { get; }

        public ViewModelBase(INavigationService navigationService)
        {
            NavigationService = navigationService;
            // Each instance subscribes to the static ConnectivityChanged event, so every view
            // model's flag follows the same network changes after construction.
            Connectivity.ConnectivityChanged += (sender, e) => IsInternetConnectivity = e.NetworkAccess == NetworkAccess.Internet;
        }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public bool IsInternetConnectivity
        {
            get => _isInternetConnectivity;
            set => SetProperty(ref _isInternetConnectivity, value);
        }

        public virtual void Initialize(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedFrom(INavigationParameters parameters)
        {
        }

        public virtual void OnNavigatedTo(INavigationParameters parameters)
        {
        }

        /// <summary>
        /// A non-empty token in Settings is what counts as logged in; TokenExpirationDate is not
        /// consulted.
        /// </summary>
        protected static bool IsLoggedIn => !string.IsNullOrEmpty(Settings.PrivateAccessToken);

        /// <summary>
        /// Only Trial and Subscribed allow playback; any other access state makes PlayAsync open
        /// the access popup instead.
        /// </summary>
        protected static bool HasVideoAccess => Settings.AccessState == AccessStateEnum.Trial || Settings.AccessState == AccessStateEnum.Subscribed;

        /// <summary>
        /// Home is the programs page under the navigation page, the same target as the menu's first
        /// entry.
        /// </summary>
        protected Task GoHomeAsync()
        {
            return NavigationService.NavigateFromMenuAsync<NavigationPageViewModel, ProgramsPageViewModel>();
        }

        protected Task OpenAccessPopupAsync(string popupPageType)
        {
            return NavigationService.NavigateAsync(NavigationExtensions.PageName<AccessPopupPageViewModel>(), new NavigationParameters
            {
                { ConstantHelper.PopupPageTypeParameter, popupPageType }
            });
        }

        /// <summary>
        /// True when logged in; otherwise the access popup of the given type opens.
        /// </summary>
        protected async Task<bool> RequireLoginAsync(string popupPageType)
        {
            // IsLoggedIn is read again after the popup's navigation completes instead of reusing
            // this first read, so the result reflects Settings at that later moment.
            if (!IsLoggedIn)
            {
                await OpenAccessPopupAsync(popupPageType);
            }

            return IsLoggedIn;
        }

        /// <summary>
        /// Keeps what the server says of a login; the password is the caller's to keep.
        /// </summary>
        protected static void StoreLogin(string username, LoginResultModel result)
        {
            // Every field is overwritten, so nothing from a previous login survives. An empty
            // SubscriptionToken here later sends the menu's Delete Account entry to the plain
            // deletion popup.
            Settings.Username = username;
            Settings.PrivateAccessToken = result.Token;
            Settings.TokenExpirationDate = result.TokenExpirationDate;
            Settings.AccessState = result.AccessState;
            Settings.DaysRemaining = result.DaysRemaining;
            Settings.SubscriptionToken = result.SubscriptionToken;
            Settings.SubscriptionExpirationDate = result.SubscriptionExpirationDate;
        }

        protected Task PlayAsync(string url, string caption)
        {
            // Access is checked on each call, before any navigation. The URL and caption are
            // passed under the keys that VideoPageViewModel.Initialize reads.
            if (!HasVideoAccess)
            {
                return OpenAccessPopupAsync(ConstantHelper.NeedTrialOrSubAccessPopup);
            }

            return NavigationService.NavigateAsync(NavigationExtensions.PageName<VideoPageViewModel>(), new NavigationParameters
            {
                { ConstantHelper.VideoUrlParameter, url },
                { ConstantHelper.VideoCaptionParameter, caption }
            });
        }

        protected Task OpenProgramDetailsAsync(ProgramModel program)
        {
            // The popup is pushed directly through Rg.Plugins.Popup, not Prism navigation, with
            // the fixed tuple (40, 40, 600, 560) and null as the third argument. Its callback
            // closes the popup first and then navigates to the classes page with the program as
            // ProgramParameter.
            return PopupNavigation.Instance.PushAsync(new ProgramDetailsPopupPage(program, (40, 40, 600, 560), null, async () =>
            {
                await PopupNavigation.Instance.PopAsync();
                await NavigationService.NavigateAsync(NavigationExtensions.PageName<ClassesPageViewModel>(), new NavigationParameters
                {
                    { ConstantHelper.ProgramParameter, program }
                });
            }));
        }
    }

    /// <summary>
    /// Names the navigation page ("NavigationPage") in navigation by view model types.
    /// </summary>
    public class NavigationPageViewModel
    {
    }
}
