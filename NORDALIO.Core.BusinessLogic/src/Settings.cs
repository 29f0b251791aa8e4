/*
 * Exposes app settings as static properties. Plain values live in Xamarin.Essentials Preferences,
 * while tokens, the password and the device id go through an ISecureStorageHelper resolved from
 * the Unity container. Nullable flags and the event list are stored as JSON strings. Dates are
 * stored as negated UTC ticks through the GetDateTime and SetDateTime pair. Password keeps an
 * in-memory copy and persists it only when LoginAutomatically is true, so LoginAutomatically must
 * be set before Password for the choice to take effect.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Unity;
using Xamarin.Essentials;
using NORDALIO.Core.BusinessLogic.Contracts.Helpers;
using NORDALIO.Core.BusinessLogic.Models.Api;
using NORDALIO.Core.BusinessLogic.Models.Enums;
using NORDALIO.Core.BusinessLogic.Services;

namespace NORDALIO.Core.BusinessLogic.Helpers
{
    public static class Settings
    {
        /// <summary>
        /// In-memory password that wins over secure storage whenever it is not blank; it lasts only
        /// for the process lifetime.
        /// </summary>
        private static string _password;
        /// <summary>
        /// Resolved again on every access, so an ISecureStorageHelper must be registered in the
        /// container before any secure-backed property is read or written.
        /// </summary>
        private static ISecureStorageHelper SecureSettings => IOContainer.Container.Resolve<ISecureStorageHelper>();
        public static bool CanUseCellularForDownloading
        {
            get => Preferences.Get(nameof(CanUseCellularForDownloading), defaultValue: false);
            set
            {
                Preferences.Set(nameof(CanUseCellularForDownloading), value);
                LogHelper.Debug($"{nameof(CanUseCellularForDownloading)} {value}");
            }
        }
        public static bool StoreDateOnCd
        {
            get => Preferences.Get(nameof(StoreDateOnCd), defaultValue: false);
            set
            {
                Preferences.Set(nameof(StoreDateOnCd), value);
                LogHelper.Debug($"{nameof(StoreDateOnCd)} {value}");
            }
        }
        public static bool? IsNewToYoga
        {
            get
            {
                // A missing key yields an empty string, which JsonConvert turns into null, so an
                // unanswered question reads as null rather than false.
                string object_string = Preferences.Get(nameof(IsNewToYoga), string.Empty);
                return JsonConvert.DeserializeObject<bool?>(object_string);
            }
            set
            {
                // A null value serializes to the text null, which reads back as null.
                Preferences.Set(nameof(IsNewToYoga), JsonConvert.SerializeObject(value));
                LogHelper.Debug($"{nameof(IsNewToYoga)} {value}");
            }
        }
        public static string Username
        {
            get => Preferences.Get(nameof(Username), default(string));
            set => Preferences.Set(nameof(Username), value);
        }
        public static string Password
        {
            get
            {
                // A blank in-memory value falls through to secure storage, which holds the
                // password only if auto-login was on when it was last set.
                if (!string.IsNullOrWhiteSpace(_password))
                {
                    return _password;
                }

                return SecureSettings.GetValue(nameof(Password), default(string));
            }
            set
            {
                _password = value;
                // LoginAutomatically is read at set time, so switching it on later does not
                // persist a password that was already set.
                if (LoginAutomatically)
                {
                    SecureSettings.SetValue(nameof(Password), value);
                }
                else
                {
                    // Overwrites any stored password with an empty string so it is not kept for a
                    // later launch.
                    SecureSettings.SetValue(nameof(Password), string.Empty);
                }
            }
        }
        public static AccessStateEnum AccessState
        {
            get
            {
                // The value is stored as the enum member name; Enum.Parse throws on stored text
                // that matches no member.
                string State = Preferences.Get(nameof(AccessState), AccessStateEnum.Unknown.ToString());
                return (AccessStateEnum)Enum.Parse(typeof(AccessStateEnum), State);
            }
            set => Preferences.Set(nameof(AccessState), value.ToString());
        }
        public static int DaysRemaining
        {
            get => Preferences.Get(nameof(DaysRemaining), 0);
            set => Preferences.Set(nameof(DaysRemaining), value);
        }
        public static string DeviceId
        {
            get => SecureSettings.GetValue(nameof(DeviceId), default(string));
            set => SecureSettings.SetValue(nameof(DeviceId), value);
        }
        /// <summary>
        /// Clears only the subscription token and its expiry, which becomes DateTime.MinValue; the
        /// access token, the password and all other settings stay as they are.
        /// </summary>
        public static void NewUserReset()
        {
            SubscriptionToken = string.Empty;
            SubscriptionExpirationDate = DateTime.MinValue;
        }
        public static DateTime LastTimeRequestedReview
        {
            get => GetDateTime(nameof(LastTimeRequestedReview));
            set => SetDateTime(nameof(LastTimeRequestedReview), value);
        }
        public static int LastRequestedReviewType
        {
            get => Preferences.Get(nameof(LastRequestedReviewType), 0);
            set => Preferences.Set(nameof(LastRequestedReviewType), value);
        }
        public static int RequestedReviewNumber
        {
            get => Preferences.Get(nameof(RequestedReviewNumber), 0);
            set => Preferences.Set(nameof(RequestedReviewNumber), value);
        }
        public static int NumPlayedClasses
        {
            get => Preferences.Get(nameof(NumPlayedClasses), 0);
            set => Preferences.Set(nameof(NumPlayedClasses), value);
        }
        public static bool UserHasSelectedReview
        {
            get => Preferences.Get(nameof(UserHasSelectedReview), defaultValue: false);
            set => Preferences.Set(nameof(UserHasSelectedReview), value);
        }
        public static bool ShouldShowFilterHint
        {
            // Defaults to true, so the hint shows until something sets this to false.
            get => Preferences.Get(nameof(ShouldShowFilterHint), defaultValue: true);
            set
            {
                Preferences.Set(nameof(ShouldShowFilterHint), value);
                LogHelper.Debug($"{nameof(ShouldShowFilterHint)} {value}");
            }
        }
        public static string PrivateAccessToken
        {
            get => SecureSettings.GetValue(nameof(PrivateAccessToken), default(string));
            set => SecureSettings.SetValue(nameof(PrivateAccessToken), value);
        }
        public static string SubscriptionToken
        {
            get => SecureSettings.GetValue(nameof(SubscriptionToken), default(string));
            set => SecureSettings.SetValue(nameof(SubscriptionToken), value);
        }
        public static DateTime TokenExpirationDate
        {
            get => GetDateTime(nameof(TokenExpirationDate));
            set => SetDateTime(nameof(TokenExpirationDate), value);
        }
        public static DateTime SubscriptionExpirationDate
        {
            get => GetDateTime(nameof(SubscriptionExpirationDate));
            set => SetDateTime(nameof(SubscriptionExpirationDate), value);
        }
        public static bool LoginAutomatically
        {
            get => Preferences.Get(nameof(LoginAutomatically), defaultValue: false);
            set => Preferences.Set(nameof(LoginAutomatically), value);
        }
        public static string PurchasingUsername
        {
            get => Preferences.Get(nameof(PurchasingUsername), string.Empty);
            set => Preferences.Set(nameof(PurchasingUsername), value);
        }
        public static string PurchasingProductId
        {
            get => Preferences.Get(nameof(PurchasingProductId), string.Empty);
            set => Preferences.Set(nameof(PurchasingProductId), value);
        }
        public static bool ClassesPlayVideoFirst
        {
            get => Preferences.Get(nameof(ClassesPlayVideoFirst), defaultValue: true);
            set => Preferences.Set(nameof(ClassesPlayVideoFirst), value);
        }
        public static List<AppEvent> AppEvents
        {
            get
            {
                // A missing key gives an empty string, which deserializes to null, so callers get
                // null rather than an empty list.
                string object_string = Preferences.Get(nameof(AppEvents), string.Empty);
                return JsonConvert.DeserializeObject<List<AppEvent>>(object_string);
            }
            set
            {
                // Assigning null stores the text null, which reads back as null.
                Preferences.Set(nameof(AppEvents), JsonConvert.SerializeObject(value));
            }
        }

        private static DateTime GetDateTime(string name)
        {
            // A missing key returns 0, which takes the non-negative branch and gives DateTime(0)
            // with Unspecified kind.
            long ticks = Preferences.Get(name, 0L);
            // Non-negative values are read as raw ticks with Unspecified kind, since only
            // SetDateTime's negated form carries a known kind.
            if (ticks >= 0)
            {
                return new DateTime(ticks);
            }

            // Undoes SetDateTime's negation and marks the result as UTC. For example, a stored
            // value of -5 becomes 5 ticks, UTC.
            return new DateTime(-ticks, DateTimeKind.Utc);
        }

        private static void SetDateTime(string name, DateTime value)
        {
            // Converting to UTC first means a local input and a UTC input for the same instant
            // store the same number.
            DateTime universal = value.ToUniversalTime();
            // Negating the ticks marks the value as UTC-based, which lets GetDateTime tell it
            // apart from raw non-negative ticks.
            Preferences.Set(name, -universal.Ticks);
        }

    }
}
