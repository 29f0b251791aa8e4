// Stand-in for the app's server: accounts, favorites, notes and reviews kept in memory, the
// catalogue read from catalogue.json. It grants no trial and no subscription: every login's
// access is expired.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Models.Api;
using NORDALIO.Core.BusinessLogic.Models.Enums;
using NORDALIO.Core.BusinessLogic.Models.Views;
using NORDALIO.Core.BusinessLogic.Services.Contracts;

namespace Backend
{
    public class ApiService : IApiService
    {
        private class Account
        {
            public UserModel User { get; set; }
            public string Password { get; set; }
            public string Token { get; set; }
            public DateTime RegisteredOn { get; set; }
            public List<int> Favorites { get; } = new List<int>();
            public Dictionary<int, string> Notes { get; } = new Dictionary<int, string>();
        }

        private class Category
        {
            public string CategoryName { get; set; }
            public string Description { get; set; }
            public List<ProgramModel> Programs { get; set; }
        }

        private class Catalogue
        {
            public List<Category> Categories { get; set; }
            public List<ClassModel> Classes { get; set; }
        }

        // The server outlives the app: a restarted app finds its accounts again.
        private static readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
        private static readonly Catalogue _catalogue = ReadCatalogue();

        private static Catalogue ReadCatalogue()
        {
            using (var reader = new StreamReader(typeof(ApiService).Assembly.GetManifestResourceStream("catalogue.json")))
            {
                return JsonConvert.DeserializeObject<Catalogue>(reader.ReadToEnd());
            }
        }

        // The client sends its token with every call.
        private static Account LoggedIn => _accounts.Values.FirstOrDefault(account => account.Token != null && account.Token == Settings.PrivateAccessToken);

        private static Account Current => LoggedIn ?? throw new UnauthorizedAccessException("Not logged in");

        public Task<bool> RegisterAsync(string username, string email, string password)
        {
            if (string.IsNullOrWhiteSpace(username) || _accounts.ContainsKey(username))
            {
                return Task.FromResult(false);
            }

            _accounts[username] = new Account
            {
                User = new UserModel { Username = username, DisplayName = username, Email = email },
                Password = password,
                RegisteredOn = DateTime.UtcNow
            };
            return Task.FromResult(true);
        }

        public Task<LoginResultModel> LoginAsync(string username, string password)
        {
            if (!_accounts.TryGetValue(username, out var account) || account.Password != password)
            {
                return Task.FromResult<LoginResultModel>(null);
            }

            account.Token = Guid.NewGuid().ToString("N");
            return Task.FromResult(new LoginResultModel
            {
                Token = account.Token,
                TokenExpirationDate = DateTime.UtcNow.AddDays(30),
                AccessState = AccessStateEnum.Expired,
                DaysRemaining = 0,
                SubscriptionToken = string.Empty,
                SubscriptionExpirationDate = DateTime.MinValue
            });
        }

        public Task<bool> DeleteAccountAsync()
        {
            return Task.FromResult(_accounts.Remove(Current.User.Username));
        }

        public Task<bool> ChangePasswordAsync(string oldPassword, string newPassword)
        {
            var account = Current;
            if (account.Password != oldPassword)
            {
                return Task.FromResult(false);
            }

            account.Password = newPassword;
            return Task.FromResult(true);
        }

        public Task<UserModel> GetUserAsync() => Task.FromResult(Clone(Current.User));

        public Task<bool> UpdateUserAsync(UserModel user)
        {
            var stored = Current.User;
            stored.DisplayName = user.DisplayName;
            stored.Email = user.Email;
            stored.FirstName = user.FirstName;
            stored.LastName = user.LastName;
            return Task.FromResult(true);
        }

        public Task<SubscriptionInfoModel> GetSubscriptionInfoAsync()
        {
            return Task.FromResult(new SubscriptionInfoModel
            {
                SubscriptionName = "Free trial",
                SubscriptionStatusMessage = "Your free trial has ended.",
                NextSubcriptionPaymentDueDate = Current.RegisteredOn
            });
        }

        public Task<List<ProgramCategoryModel>> GetProgramCategoriesAsync()
        {
            return Task.FromResult(_catalogue.Categories
                .Select(category => new ProgramCategoryModel(category.Programs.Select(Clone)) { CategoryName = category.CategoryName, Description = category.Description })
                .ToList());
        }

        public Task<List<ClassModel>> GetClassesAsync(int programId) => Classes(item => item.ProgramId == programId);

        public Task<List<ClassModel>> GetBeginnerClassesAsync() => Classes(item => item.IsBeginner);

        public Task<ClassModel> GetClassAsync(int classId) => Task.FromResult(Show(Find(classId)));

        public Task<List<ClassModel>> GetFavoritesAsync() => Classes(item => Current.Favorites.Contains(item.Id));

        public Task AddFavoriteAsync(int classId)
        {
            if (!Current.Favorites.Contains(Find(classId).Id))
            {
                Current.Favorites.Add(classId);
            }

            return Task.CompletedTask;
        }

        public Task RemoveFavoriteAsync(int classId)
        {
            Current.Favorites.Remove(classId);
            return Task.CompletedTask;
        }

        public Task SaveNotesAsync(int classId, string notes)
        {
            Current.Notes[Find(classId).Id] = notes;
            return Task.CompletedTask;
        }

        public Task PostReviewAsync(int classId, ReviewModel review)
        {
            var reviews = Find(classId).Reviews;
            reviews.Add(new ReviewModel
            {
                Id = _catalogue.Classes.SelectMany(item => item.Reviews).Select(item => item.Id).DefaultIfEmpty().Max() + 1,
                Author = Current.User.Username,
                Rating = review.Rating,
                Message = review.Message
            });
            return Task.CompletedTask;
        }

        public Task ReplyToReviewAsync(int reviewId, string text)
        {
            var author = Current.User.Username;
            _catalogue.Classes.SelectMany(item => item.Reviews).First(item => item.Id == reviewId).Replies.Add($"{author}: {text}");
            return Task.CompletedTask;
        }

        private ClassModel Find(int classId)
        {
            return _catalogue.Classes.FirstOrDefault(item => item.Id == classId) ?? throw new KeyNotFoundException($"No class {classId}");
        }

        private Task<List<ClassModel>> Classes(Func<ClassModel, bool> filter)
        {
            return Task.FromResult(_catalogue.Classes.Where(filter).Select(Show).ToList());
        }

        /// <summary>
        /// A copy for the client, with the caller's notes and the reviews' average rating.
        /// </summary>
        private ClassModel Show(ClassModel stored)
        {
            var shown = Clone(stored);
            shown.Rating = shown.Reviews.Select(review => (double)review.Rating).DefaultIfEmpty().Average();
            var account = LoggedIn;
            shown.Notes = account != null && account.Notes.TryGetValue(stored.Id, out var notes) ? notes : null;
            return shown;
        }

        private static T Clone<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
    }
}
