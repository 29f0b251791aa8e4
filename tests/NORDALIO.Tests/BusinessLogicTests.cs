/*
 * Checks business-logic helpers without the phone host: Settings keeping their values across a
 * restart, the rule that keeps the password only with automatic login, DeskMapper's request bodies
 * and ValidationHelper's joined messages. xUnit makes a new instance of the class for each test,
 * so the constructor's TestData.CleanDevice runs before every test, and each one begins from the
 * defaults the first test asserts. TestData.ForgetProcessState is called between writing and
 * reading, so what is read back must have survived a restart.
 */
using System;
using MvvmValidation;
using Newtonsoft.Json.Linq;
using NORDALIO.Core.BusinessLogic.Contracts.Helpers;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Helpers.Mappers;
using NORDALIO.Core.BusinessLogic.Models.Enums;
using NORDALIO.Core.BusinessLogic.Models.Views;
using NORDALIO.Core.BusinessLogic.Services;
using Unity;
using Xunit;

namespace NORDALIO.Tests
{
    public class BusinessLogicTests
    {
        public BusinessLogicTests()
        {
            TestData.CleanDevice();
        }

        [Fact]
        public void SettingsKeepTheirValuesAcrossARestart()
        {
            // Defaults on a clean device: the nullable IsNewToYoga is null, the access state is
            // Unknown, the token expiry is DateTime.MinValue and the filter hint is still to be
            // shown.
            Assert.Null(Settings.IsNewToYoga);
            Assert.Equal(AccessStateEnum.Unknown, Settings.AccessState);
            Assert.Equal(DateTime.MinValue, Settings.TokenExpirationDate);
            Assert.True(Settings.ShouldShowFilterHint);

            // The expiry is given a UTC kind so that the check further down can prove the kind
            // survives storage, not only the ticks.
            var expiry = new DateTime(2027, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            Settings.Username = "anna";
            Settings.DaysRemaining = 12;
            Settings.CanUseCellularForDownloading = true;
            Settings.IsNewToYoga = false;
            Settings.AccessState = AccessStateEnum.Expired;
            Settings.TokenExpirationDate = expiry;
            // DateTime.MinValue is written on purpose, to show that the default value itself
            // round-trips.
            Settings.SubscriptionExpirationDate = DateTime.MinValue;
            Settings.PrivateAccessToken = "token";
            TestData.ForgetProcessState();

            Assert.Equal("anna", Settings.Username);
            Assert.Equal(12, Settings.DaysRemaining);
            Assert.True(Settings.CanUseCellularForDownloading);
            Assert.False(Settings.IsNewToYoga);
            Assert.Equal(AccessStateEnum.Expired, Settings.AccessState);
            Assert.Equal(expiry, Settings.TokenExpirationDate);
            Assert.Equal(DateTimeKind.Utc, Settings.TokenExpirationDate.Kind);
            Assert.Equal(DateTime.MinValue, Settings.SubscriptionExpirationDate);
            // The token is read back through ISecureStorageHelper under the property's own name,
            // which shows it is kept in secure storage rather than in Preferences.
            Assert.Equal("token", IOContainer.Container.Resolve<ISecureStorageHelper>().GetValue(nameof(Settings.PrivateAccessToken), null));

            // The nullable flag goes from false to true and then back to null, so all three states
            // are stored.
            Settings.IsNewToYoga = true;
            Assert.True(Settings.IsNewToYoga);
            Settings.IsNewToYoga = null;
            Assert.Null(Settings.IsNewToYoga);
        }

        [Fact]
        public void PasswordOutlivesARestartOnlyWhenLoginIsAutomatic()
        {
            // Within the same process the password reads back at once; after a restart without
            // automatic login it comes back as an empty string.
            Settings.Password = "secret1";
            Assert.Equal("secret1", Settings.Password);
            TestData.ForgetProcessState();
            Assert.Equal(string.Empty, Settings.Password);

            Settings.LoginAutomatically = true;
            Settings.Password = "secret2";
            TestData.ForgetProcessState();
            Assert.Equal("secret2", Settings.Password);
        }

        [Fact]
        public void DeskMapperPutsTheMessageInItsFields()
        {
            // The subject appears both at the top level and among the custom fields, while the
            // email goes in as the requester.
            var body = JObject.FromObject(new ContactMessageModel { Subject = "Help", Email = "a@b.example", Message = "Hi" }.ContactMessageModelToApiModel());
            Assert.Equal("Help", (string)body["subject"]);
            Assert.Equal("a@b.example", (string)body["custom_fields"]["requester"]);
            Assert.Equal("Hi", (string)body["custom_fields"]["message"]);
            Assert.Equal("Help", (string)body["custom_fields"]["subject"]);

            var attachment = JObject.FromObject(DeskMapper.FileToDeskCreateAttachmentModel(new byte[] { 1, 2, 3 }, "log.txt"));
            Assert.Equal("AQID", (string)attachment["content"]);
            Assert.Equal("log.txt", (string)attachment["filename"]);
        }

        [Fact]
        public void ValidationErrorsOfOneTargetAreJoinedByANewline()
        {
            var validator = new ValidationHelper();
            validator.AddRule("Password", () => RuleResult.Invalid("Too short"));
            validator.AddRule("Password", () => RuleResult.Invalid("No digit"));
            validator.AddRule("Email", () => RuleResult.Valid());

            // AsObservableDictionary maps each target that failed to its messages, so the valid
            // Email rule adds no entry and Single holds.
            var errors = validator.ValidateAll().AsObservableDictionary();

            Assert.Single(errors);
            Assert.Equal("Too short" + Environment.NewLine + "No digit", errors["Password"]);
            // A helper with no rules validates to an empty dictionary.
            Assert.Empty(new ValidationHelper().ValidateAll().AsObservableDictionary());
        }
    }
}
