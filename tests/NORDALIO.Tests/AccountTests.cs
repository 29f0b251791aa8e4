/*
 * Drives the app through the Phone host to check account flows end to end: registering, logging in
 * and staying logged in, deleting an account, the access popups, profile and password changes, the
 * subscription pages and the About page. Each test starts its own phone with Phone.Start, then
 * chains Menu, Tap and Type calls. It checks the results through the alerts shown, the page's text
 * and title, the host's output lines tagged [open], [store] and [share], the stored Settings and
 * the test Server. Answers in Confirms are queued before the tap that brings up the confirmation
 * they answer.
 */
using System.Linq;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Models.Enums;
using NORDALIO.Core.UI.Xaml.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace NORDALIO.Tests
{
    public class AccountTests
    {
        [Fact]
        public void ARegisteredUserLogsInAndStaysLoggedIn()
        {
            var phone = Phone.Start();
            // The first tap opens the registration page from the login page; the second submits it
            // empty, so all three rules fail at once.
            phone.Menu("Login").Tap("CREATE FREE ACCOUNT").Tap("CREATE FREE ACCOUNT");
            // Messages are joined with Environment.NewLine, as
            // ValidationErrorsOfOneTargetAreJoinedByANewline shows, so carriage returns are
            // stripped to compare the same on every platform.
            Assert.Equal("User name is required\nEmail address is not valid\nPassword must have at least 6 characters", phone.Alerts.Last().Replace("\r", ""));

            phone.Type(1, "maya").Type(2, "maya@mail.example").Type(3, "secret1").Tap("CREATE FREE ACCOUNT");
            Assert.Contains("Thank you!", phone.Text);
            // MAYBE LATER closes the thank-you popup and leads back to logging in; a user name
            // without a password is refused before any check of the account.
            phone.Tap("MAYBE LATER").Type(1, "maya").Tap("(Login)");
            Assert.Equal("Please enter your user name and password", phone.Alerts.Last());
            phone.Type(2, "wrong1").Tap("(Login)");
            Assert.Equal("The user name or password is wrong", phone.Alerts.Last());

            // The test expects a freshly registered account to come back in the Expired state,
            // with the trial-expired screen shown after login.
            phone.Type(2, "secret1").Tap("Stay logged in", after: true).Tap("(Login)");
            Assert.Equal("maya", Settings.Username);
            Assert.Equal(AccessStateEnum.Expired, Settings.AccessState);
            Assert.Contains("Trial Expired", phone.Text);
            var token = Settings.PrivateAccessToken;
            Assert.False(string.IsNullOrEmpty(token));

            // Stay logged in was ticked, so after the restart the password is still there and a
            // new login has issued a different token; without that tick the password would be
            // empty, as PasswordOutlivesARestartOnlyWhenLoginIsAutomatic checks.
            phone.Restart();
            Assert.NotEqual(token, Settings.PrivateAccessToken);
            Assert.Equal("secret1", Settings.Password);
        }

        [Fact]
        public void TheLoginPageOffersDownloadsOfflineAndHelpOnline()
        {
            var phone = Phone.Start();
            // Both help links leave the app, so they are checked as [open] lines in the host's
            // output rather than as pages.
            phone.Menu("Login").Tap("Forgot Username").Tap("Forgot Password");
            Assert.Contains("[open] https://yoga.example/forgot-username", phone.Output);
            Assert.Contains("[open] https://yoga.example/forgot-password", phone.Output);
            Assert.DoesNotContain("Go to Downloads", phone.Text);

            // In the page text a button reads as its label in parentheses, followed by disabled
            // when it can't be used; once offline, Login is off and Go to Downloads appears.
            Assert.Contains("(Login) disabled", phone.Run("offline").Text);
            Assert.Equal("Downloads", phone.Tap("Go to Downloads").Page.Title);
        }

        [Fact]
        public void DeletingAnAccountAsksForTheTickAndALogin()
        {
            var phone = Phone.Start();
            var username = phone.LogIn();
            // Tapping Delete before ticking the confirmation box only alerts, and the deletion
            // popup stays on top.
            phone.Menu("Delete Account").Tap("(Delete)");
            Assert.Equal("Please confirm the deletion of your account", phone.Alerts.Last());
            Assert.Equal("AccountDeletionPopupPage", phone.Page.GetType().Name);

            // The queued true answers the confirmation that follows a ticked Delete; the deletion
            // then waits for a fresh login, flagged by IsDeleteAccount.
            phone.Confirms.Enqueue(true);
            phone.Run("toggle 1").Tap("(Delete)");
            Assert.True(phone.ViewModel<LoginPageViewModel>().IsDeleteAccount);
            // secret1 is the password the account was given by phone.LogIn, so this login
            // completes the deletion.
            phone.Type(1, username).Type(2, "secret1").Tap("(Login)");

            Assert.Equal("Your account has been deleted", phone.Alerts.Last());
            Assert.Equal(string.Empty, Settings.Username);
            Assert.Equal(string.Empty, Settings.PrivateAccessToken);
            // The server no longer knows the account, so logging in with its old credentials gives
            // null.
            Assert.Null(phone.Server.LoginAsync(username, "secret1").Result);
        }

        [Fact]
        public void EachAccessPopupOpensWhereItsTextSays()
        {
            var phone = Phone.Start();
            // With no account, My Profile shows a popup whose LOGIN button opens the Login page.
            phone.Menu("My Profile");
            Assert.Contains("You can’t access this functionality without an account.", phone.Text);
            Assert.Equal("Login", phone.Tap("LOGIN").Page.Title);

            phone.Menu("Yoga for Beginners").Tap("<ic_play>");
            Assert.Contains("Oh no! Your trial has come to an end!", phone.Text);
            Assert.Equal("Join now", phone.Tap("SIGN UP NOW").Page.Title);

            phone.Menu("Yoga for Beginners").Tap("View Beginner Yoga Classes").Tap("Day 1").Tap("ADD TO FAVORITES");
            Assert.Contains("You need a FenvaNex account to proceed.", phone.Text);
            Assert.Equal("Create Free Account", phone.Tap("CREATE FREE ACCOUNT").Page.Title);

            // Once logged in with an expired trial, playing gives a different popup, and MAYBE
            // LATER leaves the user on the page they were on.
            phone.LogIn();
            phone.Menu("Yoga for Beginners").Tap("<ic_play>");
            Assert.Contains("It’s now time to sign up for full access!", phone.Text);
            Assert.Equal("Yoga for Beginners", phone.Tap("MAYBE LATER").Page.Title);
        }

        [Fact]
        public void TheProfileSavesOnlyFilledStarredFieldsAndAGoodEmail()
        {
            var phone = Phone.Start();
            var username = phone.LogIn();
            phone.Menu("My Profile");
            Assert.Contains(username, phone.Text);

            // Field 1 is emptied and field 2 gets a bad address, while the first and last names
            // start empty, so four rules fail together.
            phone.Type(1, "").Type(2, "not-an-email").Tap("Accept");
            Assert.Equal("Display Name is required\nEmail Address is not valid\nFirst Name is required\nLast Name is required", phone.Alerts.Last().Replace("\r", ""));
            // The frame is found by its name once and kept, so its border colour can be checked
            // both before and after the valid save.
            var emailFrame = (Frame)phone.Page.FindByName("emailFrame");
            Assert.Equal(Color.Red, emailFrame.BorderColor);

            phone.Type(1, "Maya Y").Type(2, "maya@mail.example").Type(3, "Maya").Type(4, "Young").Tap("Accept");
            Assert.Equal("Your profile has been saved", phone.Alerts.Last());
            Assert.Equal(Color.Green, emailFrame.BorderColor);
            Assert.Equal("Young", phone.Server.GetUserAsync().Result.LastName);
        }

        [Fact]
        public void AChangedPasswordLogsIn()
        {
            var phone = Phone.Start();
            var username = phone.LogIn();
            phone.Menu("Change Password").Type(1, "secret1").Type(2, "secret2").Type(3, "secret3").Tap("Apply");
            Assert.Equal("The new password and its confirmation differ", phone.Alerts.Last());

            // Only the confirmation is retyped; the current and new passwords kept from the
            // previous attempt are used.
            phone.Type(3, "secret2").Tap("Apply");
            Assert.Equal("Your password has been changed", phone.Alerts.Last());
            Assert.NotNull(phone.Server.LoginAsync(username, "secret2").Result);
        }

        [Fact]
        public void SubscriptionPagesShowTheirTextsAndLinks()
        {
            var phone = Phone.Start();
            phone.LogIn();
            var text = phone.Menu("Subscription Details").Text;
            Assert.Contains("Your free trial has ended.", text);
            Assert.Contains("manage it where you bought it", text);
            // Removing the lowercase word used in the sentence leaves any Manage button label as
            // the only possible match, and none is expected without a subscription.
            Assert.DoesNotContain("Manage", text.Replace("manage", ""));

            // With a subscription token stored, Delete Account first points to the store's
            // subscription page, and Proceed then opens the deletion popup.
            Settings.SubscriptionToken = "store-token";
            phone.Menu("Delete Account").Tap("Click here");
            Assert.Contains("[open] https://play.google.example/store/account/subscriptions", phone.Output);
            Assert.Equal("AccountDeletionPopupPage", phone.Tap("Proceed").Page.GetType().Name);
        }

        [Fact]
        public void SubscribingEndsUnpaid()
        {
            var phone = Phone.Start();
            phone.LogIn();
            // The purchase never completes, so the user name kept for the purchase is reset and no
            // subscription token is stored.
            phone.Menu("Yoga for Beginners").Tap("<ic_play>").Tap("SIGN UP NOW").Tap("SUBSCRIBE");
            Assert.Equal("The purchase was not completed and nothing was charged", phone.Alerts.Last());
            Assert.Equal(string.Empty, Settings.PurchasingUsername);
            Assert.True(string.IsNullOrEmpty(Settings.SubscriptionToken));
        }

        [Fact]
        public void AboutSharesAndOpensTheAppsAddresses()
        {
            var phone = Phone.Start();
            // AppInfo.VersionString gives the first three parts of the assembly version, which is
            // why 1.0.0 is expected.
            Assert.Contains("Version: 1.0.0", phone.Menu("About").Text);
            phone.Tap("Copy device id").Tap("Visit our website").Tap("Privacy policy").Tap("Write a review").Tap("Share the app");
            // Copy device id is checked by reading the Clipboard back, while the other four
            // actions show up only as host output lines.
            Assert.Equal(DeviceInfoHelper.DeviceId, Clipboard.GetTextAsync().Result);
            Assert.Contains("[open] https://yoga.example/about", phone.Output);
            Assert.Contains("[open] https://yoga.example/privacy-policy", phone.Output);
            Assert.Contains("[store] review page of app example.yoga.app", phone.Output);
            Assert.Contains("[share] https://yoga.example/app", phone.Output);
        }
    }
}
