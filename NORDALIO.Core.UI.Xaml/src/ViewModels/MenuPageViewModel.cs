/*
 * Builds the side menu's entries, each holding a title, an icon name and a command that first
 * marks that entry as the only selected one and then opens its target. Entries made by AccountItem
 * go through RequireLoginAsync, so a guest gets the access popup instead of the page. Most entries
 * swap the content under the navigation page with NavigateFromMenuAsync. Change Password and
 * Delete Account push a page by name over the current one. The first entry starts out selected.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Mvvm;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.UI.Xaml.Extensions;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    /// <summary>
    /// Normal is the first member and so the default value, which is why every entry starts Normal
    /// until a command or the constructor changes it.
    /// </summary>
    public enum MenuItemState
    {
        Normal,
        Selected
    }

    /// <summary>
    /// Only ItemState raises a change notification; Title, ImageName and the command are set once
    /// when Item builds the entry and are not expected to change.
    /// </summary>
    public class MenuItemModel : BindableBase
    {
        private MenuItemState _itemState;

        public string Title { get; set; }
        public string ImageName { get; set; }
        public ICommand ItemSelectedCommand { get; set; }

        public MenuItemState ItemState
        {
            get => _itemState;
            set => SetProperty(ref _itemState, value);
        }
    }

    public class MenuPageViewModel : ViewModelBase
    {
        public List<MenuItemModel> MenuItems { get; }

        public MenuPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            // The list's order is the menu's order, and index 0 is marked selected below, so
            // moving another entry to the front changes which one starts highlighted. The Login
            // entry passes typeof(MenuPageViewModel) under NavigatedFromParameter so the login
            // page can tell it was opened from the menu.
            MenuItems = new List<MenuItemModel>
            {
                Item("Programs", "ic_programs", () => NavigationService.NavigateFromMenuAsync<NavigationPageViewModel, ProgramsPageViewModel>()),
                Item("Yoga for Beginners", "ic_beginners", () => NavigationService.NavigateFromMenuAsync<NavigationPageViewModel, YogaForBeginnersPageViewModel>()),
                Item("Favorites", "ic_favorites", () => NavigationService.NavigateFromMenuAsync<NavigationPageViewModel, FavoritesPageViewModel>()),
                Item("Downloads", "ic_downloads", () => NavigationService.NavigateFromMenuAsync<NavigationPageViewModel, DownloadsPageViewModel>()),
                Item("Downloads Settings", "ic_settings", () => NavigationService.NavigateFromMenuAsync<NavigationPageViewModel, DownloadsSettingsPageViewModel>()),
                AccountItem("My Profile", "ic_profile", () => NavigationService.NavigateFromMenuAsync<NavigationPageViewModel, ProfilePageViewModel>()),
                AccountItem("Change Password", "ic_password", () => NavigationService.NavigateAsync(NavigationExtensions.PageName<ChangePasswordPopupPageViewModel>())),
                AccountItem("Subscription Details", "ic_subscription", () => NavigationService.NavigateFromMenuAsync<NavigationPageViewModel, SubscriptionDetailsPageViewModel>()),
                // A store subscription outlives the account, so its holder is told first.
                AccountItem("Delete Account", "ic_delete", () => NavigationService.NavigateAsync(string.IsNullOrEmpty(Settings.SubscriptionToken)
                    ? NavigationExtensions.PageName<AccountDeletionPopupPageViewModel>()
                    : NavigationExtensions.PageName<AccountSubscriptionPopupPageViewModel>())),
                Item("About", "ic_about", () => NavigationService.NavigateFromMenuAsync<NavigationPageViewModel, AboutPageViewModel>()),
                Item("Login", "ic_login", () => NavigationService.NavigateFromMenuAsync<NavigationPageViewModel, LoginPageViewModel>(new NavigationParameters
                {
                    { ConstantHelper.NavigatedFromParameter, typeof(MenuPageViewModel) }
                }))
            };
            // Only this entry is set; the others keep the default Normal, so exactly one entry is
            // Selected from the start.
            MenuItems[0].ItemState = MenuItemState.Selected;
        }

        /// <summary>
        /// The command captures both the new item and the MenuItems property. MenuItems is still
        /// null while the entries are being built, but commands only run after the constructor has
        /// assigned it, so the loop always sees the full list. The loop compares by reference and
        /// sets every entry, which keeps exactly one entry Selected. The selection changes before
        /// open is awaited, so the highlight moves even if the navigation then fails or does
        /// nothing.
        /// </summary>
        private MenuItemModel Item(string title, string imageName, Func<Task> open)
        {
            var item = new MenuItemModel { Title = title, ImageName = imageName };
            item.ItemSelectedCommand = new SingleExecutionCommand(async () =>
            {
                foreach (var other in MenuItems)
                {
                    other.ItemState = other == item ? MenuItemState.Selected : MenuItemState.Normal;
                }

                await open();
            });
            return item;
        }

        /// <summary>
        /// The login check sits inside open rather than around the command. Item therefore still
        /// moves the highlight to this entry when a guest taps it. RequireLoginAsync then either
        /// shows the NeedAccountToAccessPopup popup and returns false, so nothing opens, or returns
        /// true and the page opens.
        /// </summary>
        private MenuItemModel AccountItem(string title, string imageName, Func<Task> open)
        {
            return Item(title, imageName, async () =>
            {
                if (await RequireLoginAsync(ConstantHelper.NeedAccountToAccessPopup))
                {
                    await open();
                }
            });
        }
    }
}
