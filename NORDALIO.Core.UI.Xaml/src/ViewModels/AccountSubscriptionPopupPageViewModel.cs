/*
 * A popup warns that deleting the account keeps any store subscription running. It offers the
 * store's subscription management link, a way on to account deletion, and a cancel that just
 * closes it.
 */
using System;
using System.Windows.Input;
using Prism.Commands;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.UI.Xaml.Extensions;
using Xamarin.Forms;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class AccountSubscriptionPopupPageViewModel : ViewModelBase
    {
        public AccountSubscriptionPopupPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            Title = "Active Subscription";
        }

        public string Message => "You hold a subscription bought through your device's store. Deleting your account does not cancel it.";

        public string Link => SubscriptionDetailsPageViewModel.ManageSubscriptionsLink;

        /// <summary>
        /// The link arrives as the command parameter. A string that is not a valid absolute URI
        /// makes the Uri constructor throw.
        /// </summary>
        public ICommand OpenLinkCommand => new DelegateCommand<string>(link => Device.OpenUri(new Uri(link)));

        public ICommand ProceedCommand => new SingleExecutionCommand(async () =>
        {
            // The popup is popped before navigating, so the pop removes this popup and not the
            // deletion popup that follows.
            await NavigationService.ClosePopup();
            // The target page name is derived from the view model type, with "ViewModel" dropped
            // from its name.
            await NavigationService.NavigateAsync(NavigationExtensions.PageName<AccountDeletionPopupPageViewModel>());
        });

        public ICommand CancelCommand => new SingleExecutionCommand(() => NavigationService.ClosePopup());
    }
}
