using System;
using System.Threading.Tasks;
using Prism.Navigation;
using Rg.Plugins.Popup.Services;

namespace NORDALIO.Core.UI.Xaml.Extensions
{
    /// <summary>
    /// Navigation by view model types: a view model's page is its name without "ViewModel".
    /// </summary>
    public static class NavigationExtensions
    {
        public static string PageName<TViewModel>() => PageName(typeof(TViewModel));

        public static string PageName(Type viewModelType)
        {
            return viewModelType.Name.Substring(0, viewModelType.Name.Length - "ViewModel".Length);
        }

        public static Task ClosePopup(this INavigationService navigationService)
        {
            return PopupNavigation.Instance.PopAsync();
        }

        /// <summary>
        /// The menu's detail becomes a new TNavigation page holding the page of TViewModel.
        /// </summary>
        public static Task NavigateFromMenuAsync<TNavigation, TViewModel>(this INavigationService navigationService, INavigationParameters parameters = null)
        {
            return navigationService.NavigateAsync($"{PageName<TNavigation>()}/{PageName<TViewModel>()}", parameters);
        }

        public static Task ResetNavigation<TMain, TNavigation, TViewModel>(this INavigationService navigationService, INavigationParameters parameters = null)
        {
            return navigationService.NavigateAsync($"/{PageName<TMain>()}/{PageName<TNavigation>()}/{PageName<TViewModel>()}", parameters);
        }
    }
}
