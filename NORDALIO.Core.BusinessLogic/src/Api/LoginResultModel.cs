/*
 * Holds what a successful login returns: a session token and its expiry, the account's access
 * state and days remaining, and a subscription token with its own expiry.
 */
using System;
using NORDALIO.Core.BusinessLogic.Models.Enums;

namespace NORDALIO.Core.BusinessLogic.Models.Api
{
    public class LoginResultModel
    {
        public string Token { get; set; }
        public DateTime TokenExpirationDate { get; set; }
        public AccessStateEnum AccessState { get; set; }
        public int DaysRemaining { get; set; }
        public string SubscriptionToken { get; set; }
        public DateTime SubscriptionExpirationDate { get; set; }
    }
}
