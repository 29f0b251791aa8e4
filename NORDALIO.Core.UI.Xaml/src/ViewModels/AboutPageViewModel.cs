/*
 * Backs the about screen with a version label built once at construction, a copy-id button flag
 * read from ConstantHelper, and commands. The commands copy the device id, open two web pages,
 * open the platform store review page and share a link. Each command property builds a new
 * SingleExecutionCommand on every read, so no command instance is shared between reads.
 */
using System;
using System.Windows.Input;
using Plugin.StoreReview;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class AboutPageViewModel : ViewModelBase
    {
        private readonly INavigationService _navigationService;
        private string _versionNumber;

        /// <summary>
        /// Read through on every access, so the button's visibility follows ConstantHelper rather
        /// than a stored value.
        /// </summary>
        public bool ShowCopyDeviceIdButton => ConstantHelper.ShowCopyDeviceIdButton;

        public string VersionNumber
        {
            get => _versionNumber;
            set => SetProperty(ref _versionNumber, value);
        }

        public AboutPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            _navigationService = navigationService;
            VersionNumber = "Version: " + DeviceInfoHelper.AppVersion;
        }
        public ICommand CopyIdCommand => new SingleExecutionCommand(()=>Clipboard.SetTextAsync(DeviceInfoHelper.DeviceId));

        public ICommand GoToSiteCommand => new SingleExecutionCommand(()=>Device.OpenUri(new Uri(ConstantHelper.YogaAboutWebSite)));

        public ICommand GoToPolicyCommand => new SingleExecutionCommand(()=>Device.OpenUri(new Uri(ConstantHelper.PrivacyPolicyWebSite)));

        public ICommand WriteReviewCommand => new SingleExecutionCommand(() =>
        {
            var storeId = string.Empty;

            // Picks the store id by runtime platform; on any other platform storeId stays empty
            // and is still passed to OpenStoreReviewPage.
            if (Device.RuntimePlatform == Device.iOS)
            {
                storeId = ConstantHelper.iOSStoreId;
            }
            else if (Device.RuntimePlatform == Device.Android)
            {
                storeId = ConstantHelper.AndroidStoreId;
            }

            CrossStoreReview.Current.OpenStoreReviewPage(storeId);
        });
        
        public ICommand ShareAppCommand => new SingleExecutionCommand(async ()=> await Share.RequestAsync(new ShareTextRequest { Uri = ConstantHelper.YogaShareApp}));
    }
}
