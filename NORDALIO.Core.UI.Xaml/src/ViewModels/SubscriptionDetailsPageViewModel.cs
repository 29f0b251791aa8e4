/*
 * Shows the logged-in user's subscription, fetched on initialize. For a subscription bought
 * through the device's store, ManageCommand opens the platform's subscription management page. For
 * other subscriptions, Message tells the user where to manage them instead.
 */
using System;
using System.Windows.Input;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Models.Views;
using NORDALIO.Core.BusinessLogic.Services.Contracts;
using Xamarin.Forms;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class SubscriptionDetailsPageViewModel : ViewModelBase
    {
        private readonly IApiService _apiService;
        private SubscriptionInfoModel _subscriptionInfo;

        public SubscriptionDetailsPageViewModel(INavigationService navigationService, IApiService apiService)
            : base(navigationService)
        {
            _apiService = apiService;
        }

        /// <summary>
        /// The store page where this platform's subscriptions are managed.
        /// </summary>
        public static string ManageSubscriptionsLink => Device.RuntimePlatform == Device.iOS
            ? ConstantHelper.iOSManageSubscriptionsLink
            : ConstantHelper.AndroidManageSubscriptionsLink;

        public SubscriptionInfoModel SubscriptionInfo
        {
            get => _subscriptionInfo;
            // CanBeManaged and Message have no fields of their own and are computed from
            // SubscriptionInfo, so their changes are raised here by hand each time it is set.
            set
            {
                SetProperty(ref _subscriptionInfo, value);
                RaisePropertyChanged(nameof(CanBeManaged));
                RaisePropertyChanged(nameof(Message));
            }
        }

        /// <summary>
        /// Comparing the nullable result with true makes a missing SubscriptionInfo count as not
        /// manageable instead of failing.
        /// </summary>
        public bool CanBeManaged => SubscriptionInfo?.IsStoreSubscription == true;

        /// <summary>
        /// The message is empty both before the info loads and for store subscriptions, so text
        /// appears only for a loaded subscription that was not bought through the store.
        /// </summary>
        public string Message => SubscriptionInfo == null || CanBeManaged
            ? string.Empty
            : "This subscription was not bought through this device's store: manage it where you bought it.";

        /// <summary>
        /// ManageSubscriptionsLink gives the iOS link on iOS and the Android link on every other
        /// platform. The command itself does not check CanBeManaged.
        /// </summary>
        public ICommand ManageCommand => new SingleExecutionCommand(() => Device.OpenUri(new Uri(ManageSubscriptionsLink)));

        public override async void Initialize(INavigationParameters parameters)
        {
            SubscriptionInfo = await _apiService.GetSubscriptionInfoAsync();
        }
    }
}
