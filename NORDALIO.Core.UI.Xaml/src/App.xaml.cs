/*
 * Sets up the Prism application on the Unity container. Prism calls RegisterTypes before
 * OnInitialized. RegisterTypes publishes the container, registers secure storage, and maps each
 * page to a navigation name and a view model. OnInitialized then loads App.xaml and opens
 * StartupPage. Each page is reached by its class name, except CustomNavigationPage, which is
 * reached as "NavigationPage".
 */
using Prism;
using Prism.Ioc;
using Prism.Unity;
using NORDALIO.Core.BusinessLogic.Contracts.Helpers;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Services;
using NORDALIO.Core.UI.Xaml.ViewModels;
using NORDALIO.Core.UI.Xaml.Views;
using NORDALIO.Core.UI.Xaml.Views.AccessPopupPages;
using NORDALIO.Core.UI.Xaml.Views.Account;
using NORDALIO.Core.UI.Xaml.Views.TabletViews;
using Xamarin.Forms.Xaml;

// Every page's XAML is compiled at build, so a missing type or property fails the build.
[assembly: XamlCompilation(XamlCompilationOptions.Compile)]

namespace NORDALIO.Core.UI.Xaml
{
    /// <summary>
    /// The app: the platform's head creates it with its initializer, which registers the device's
    /// services (the server, the store).
    /// </summary>
    public partial class App : PrismApplication
    {
        /// <summary>
        /// Hands the platform's initializer to Prism, which calls it to register the device's
        /// services in the same container.
        /// </summary>
        public App(IPlatformInitializer initializer)
            : base(initializer)
        {
        }

        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // Settings resolves its secure storage from here.
            IOContainer.Container = containerRegistry.GetContainer();
            // A transient registration, so each resolve builds a new SecureStorageHelper. It keeps
            // no state, so the cost is only an allocation.
            containerRegistry.Register<ISecureStorageHelper, SecureStorageHelper>();

            // Named "NavigationPage", so any navigation path that uses that name gets this custom
            // page.
            containerRegistry.RegisterForNavigation<CustomNavigationPage>("NavigationPage");
            // Each call pairs a page with its view model, which Prism sets as the page's
            // BindingContext on navigation; the navigation name defaults to the page class's name.
            containerRegistry.RegisterForNavigation<StartupPage, StartupPageViewModel>();
            containerRegistry.RegisterForNavigation<InitialPopupPage, InitialPopupPageViewModel>();
            containerRegistry.RegisterForNavigation<MenuPage, MenuPageViewModel>();
            containerRegistry.RegisterForNavigation<ProgramsPage, ProgramsPageViewModel>();
            containerRegistry.RegisterForNavigation<YogaForBeginnersPage, YogaForBeginnersPageViewModel>();
            containerRegistry.RegisterForNavigation<ClassesPage, ClassesPageViewModel>();
            containerRegistry.RegisterForNavigation<FavoritesPage, FavoritesPageViewModel>();
            containerRegistry.RegisterForNavigation<ClassDetailsPage, ClassDetailsPageViewModel>();
            containerRegistry.RegisterForNavigation<WriteReviewPage, WriteReviewPageViewModel>();
            containerRegistry.RegisterForNavigation<VideoPage, VideoPageViewModel>();
            containerRegistry.RegisterForNavigation<DownloadsPage, DownloadsPageViewModel>();
            containerRegistry.RegisterForNavigation<DownloadsSettingsPage, DownloadsSettingsPageViewModel>();
            containerRegistry.RegisterForNavigation<LoginPage, LoginPageViewModel>();
            containerRegistry.RegisterForNavigation<RegisterPage, RegisterPageViewModel>();
            containerRegistry.RegisterForNavigation<ProfilePage, ProfilePageViewModel>();
            containerRegistry.RegisterForNavigation<ChangePasswordPopupPage, ChangePasswordPopupPageViewModel>();
            containerRegistry.RegisterForNavigation<AccountDeletionPopupPage, AccountDeletionPopupPageViewModel>();
            containerRegistry.RegisterForNavigation<AccountSubscriptionPopupPage, AccountSubscriptionPopupPageViewModel>();
            containerRegistry.RegisterForNavigation<SubscriptionDetailsPage, SubscriptionDetailsPageViewModel>();
            // One registration serves every AccessPopupPage variant that ConstantHelper names.
            containerRegistry.RegisterForNavigation<AccessPopupPage, AccessPopupPageViewModel>();
            containerRegistry.RegisterForNavigation<JoinPage, JoinPageViewModel>();
            containerRegistry.RegisterForNavigation<AboutPage, AboutPageViewModel>();
        }

        protected override void OnInitialized()
        {
            // Loads App.xaml before the first navigation, so its resources are in place when
            // StartupPage is built.
            InitializeComponent();
            // Not awaited, since OnInitialized is synchronous, so the first navigation's result is
            // not inspected here.
            NavigationService.NavigateAsync(nameof(StartupPage));
        }
    }
}
