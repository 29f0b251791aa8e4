/*
 * Gathers the app's fixed values in one static class: web addresses, store identifiers and the
 * subscription's product id, navigation parameter keys, the names of the access popup variants,
 * and field length limits. Each value is a const, so it is copied into every assembly that reads
 * it, and changing one means rebuilding those assemblies too.
 */
namespace NORDALIO.Core.BusinessLogic.Helpers
{
    public static class ConstantHelper
    {
        /// <summary>
        /// As a constant true, every check of this flag passes until the value here is changed.
        /// </summary>
        public const bool ShowCopyDeviceIdButton = true;

        public const string YogaAboutWebSite = "https://yoga.example/about";
        public const string PrivacyPolicyWebSite = "https://yoga.example/privacy-policy";
        public const string YogaShareApp = "https://yoga.example/app";
        public const string ForgotUsernameWebSite = "https://yoga.example/forgot-username";
        public const string ForgotPasswordWebSite = "https://yoga.example/forgot-password";
        /// <summary>
        /// The store subscription-management pages, one for each platform.
        /// </summary>
        public const string iOSManageSubscriptionsLink = "https://apps.apple.example/account/subscriptions";
        public const string AndroidManageSubscriptionsLink = "https://play.google.example/store/account/subscriptions";
        public const string StylesVideoUrl = "https://yoga.example/videos/yoga-styles-demystified.mp4";

        /// <summary>
        /// Store identifiers for each platform, followed by the subscription's product id in the
        /// store.
        /// </summary>
        public const string iOSStoreId = "1000000001";
        public const string AndroidStoreId = "example.yoga.app";
        public const string SubscriptionProductId = "yoga.monthly";

        // Navigation parameter keys.
        public const string NavigatedFromParameter = "NavigatedFrom";
        public const string PopupPageTypeParameter = "PopupPageType";
        public const string ClassParameter = "Class";
        public const string ProgramParameter = "Program";
        public const string VideoUrlParameter = "VideoUrl";
        public const string VideoCaptionParameter = "VideoCaption";

        // Where downloaded classes are kept, below the app's data folder.
        public const string DownloadsFolderName = "Downloads";

        // The variants of AccessPopupPage.
        public const string NeedAccountToAccessPopup = "NeedAccountToAccessPopup";
        public const string NeedTrialOrSubAccessPopup = "NeedTrialOrSubAccessPopup";
        public const string NeedAccountToProceedPopup = "NeedAccountToProceedPopup";
        public const string JoinNowPopup = "JoinNowPopup";
        public const string DownloadsLimitPopup = "DownloadsLimitPopup";
        public const string RegistrationCompletePopup = "RegistrationCompletePopup";

        public const int MaxUsernameLength = 30;
        public const int MaxDisplayNameLength = 30;
        public const int MaxFirstLastNameLength = 25;
        public const int MinPasswordLength = 6;
    }
}
