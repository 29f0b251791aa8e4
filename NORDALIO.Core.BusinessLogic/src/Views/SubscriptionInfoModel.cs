using System;

namespace NORDALIO.Core.BusinessLogic.Models.Views
{
    public class SubscriptionInfoModel
    {
        public string SubscriptionName { get; set; }
        public string SubscriptionStatusMessage { get; set; }
        public DateTime NextSubcriptionPaymentDueDate { get; set; }
        // Only a subscription bought through this device's store can be managed from the app.
        public bool IsStoreSubscription { get; set; }
    }
}
