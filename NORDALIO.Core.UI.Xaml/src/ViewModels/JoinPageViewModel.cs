/*
 * Subscribing requires a login first. The store purchase then runs while the buyer and product are
 * kept in Settings. Both values are cleared once it returns. A returned token is kept and thanked
 * for, while an empty token reports that nothing was charged.
 */
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Services.Contracts;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class JoinPageViewModel : ViewModelBase
    {
        private readonly IBillingService _billingService;

        public JoinPageViewModel(INavigationService navigationService, IBillingService billingService)
            : base(navigationService)
        {
            _billingService = billingService;
        }

        public ICommand SubscribeCommand => new SingleExecutionCommand(async () =>
        {
            if (!await RequireLoginAsync(ConstantHelper.NeedAccountToAccessPopup))
            {
                return;
            }

            // Kept while the store works, so an interrupted purchase can be matched to its account.
            Settings.PurchasingUsername = Settings.Username;
            Settings.PurchasingProductId = ConstantHelper.SubscriptionProductId;
            var token = await _billingService.PurchaseAsync(ConstantHelper.SubscriptionProductId);
            // These lines run only once PurchaseAsync returns; if it throws, the values stay set.
            Settings.PurchasingUsername = string.Empty;
            Settings.PurchasingProductId = string.Empty;

            // A null or empty token means no purchase was made.
            if (string.IsNullOrEmpty(token))
            {
                UserDialogs.Instance.Alert("The purchase was not completed and nothing was charged");
                return;
            }

            Settings.SubscriptionToken = token;
            UserDialogs.Instance.Alert("Thank you for subscribing! Your access is confirmed at your next login");
        });
    }
}
