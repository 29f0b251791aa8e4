/*
 * Drives the started app through its screen as a user would, checking the start while offline, the
 * first-start question about yoga experience, that each menu entry opens its page on both a phone
 * and a tablet, and the no-internet banner. Each test starts from Phone.Start, which cleans the
 * device and sets the stored yoga experience before the app starts. The commands "online" and
 * "offline", passed to Run, switch the connection while the app runs.
 */
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.UI.Xaml.Views;
using Xamarin.Forms;
using Xunit;

namespace NORDALIO.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheAppStartsOnTheMenuAndWaitsForTheInternet()
        {
            var phone = Phone.Start(online: false);
            Assert.Contains("You can't connect with the internet", phone.Text);

            // Retry while still offline leaves the same message on screen.
            phone.Tap("Retry");
            Assert.Contains("You can't connect with the internet", phone.Text);

            // Once online, Retry gets through to the menu page, whose detail is a navigation bar
            // in the menu colour from the app's resources.
            phone.Run("online").Tap("Retry");
            var menu = Assert.IsType<MenuPage>(phone.App.MainPage);
            Assert.Equal("Programs", phone.Page.Title);
            Assert.IsType<CustomNavigationPage>(menu.Detail);
            Assert.Equal((Color)Application.Current.Resources["BlackColorMenu"], ((SolidColorBrush)((NavigationPage)menu.Detail).BarBackground).Color);
        }

        [Fact]
        public void TheFirstStartAsksForTheUsersExperience()
        {
            // A null experience counts as never answered, so the start asks; Phone.Start is called
            // again below to get a clean device for the second answer.
            var phone = Phone.Start(newToYoga: null);
            phone.Tap("Brand new");
            Assert.True(Settings.IsNewToYoga);
            Assert.Equal("Yoga for Beginners", phone.Page.Title);

            phone = Phone.Start(newToYoga: null);
            phone.Tap("I have a lot");
            Assert.False(Settings.IsNewToYoga);
            Assert.Equal("Programs", phone.Page.Title);
        }

        [Theory]
        [InlineData("phone")]
        [InlineData("tablet")]
        public void EveryMenuItemOpensItsPage(string idiom)
        {
            var phone = Phone.Start(idiom);
            phone.LogIn();
            // The items are opened in order on one running app, each Menu call opening the menu
            // and tapping the entry.
            foreach (var (item, title) in new[]
            {
                ("Yoga for Beginners", "Yoga for Beginners"), ("Favorites", "Favorites"), ("Downloads", "Downloads"),
                ("Downloads Settings", "Downloads Settings"), ("My Profile", "My Profile"), ("Subscription Details", "Subscription Details"),
                ("About", "About"), ("Login", "Login"), ("Programs", "Programs")
            })
            {
                Assert.Equal(title, phone.Menu(item).Page.Title);
            }

            // These two entries open popups, so the page type is checked instead of a title, and
            // "back" leaves the first before the menu is used again.
            Assert.Equal("ChangePasswordPopupPage", phone.Menu("Change Password").Page.GetType().Name);
            phone.Run("back");
            Assert.Equal("AccountDeletionPopupPage", phone.Menu("Delete Account").Page.GetType().Name);
        }

        [Fact]
        public void TheNoInternetBannerShowsOnlyOffline()
        {
            var phone = Phone.Start();
            const string banner = "You don't have an Internet connection right now";
            Assert.DoesNotContain(banner, phone.Text);
            // The banner appears only after going offline and is gone again once back online.
            Assert.Contains(banner, phone.Run("offline").Text);
            Assert.DoesNotContain(banner, phone.Run("online").Text);
        }
    }
}
