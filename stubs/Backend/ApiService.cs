// Stand-in for the app's server: accounts, favorites, notes, reviews and replies kept in
// server.json in the app's data folder, the catalogue read from catalogue.json. It grants no trial and no subscription: every login's
// access is expired.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Essentials;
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

        private class State
        {
            public Dictionary<string, Account> Accounts { get; } = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);

            // Each class's reviews with their replies, the catalogue's until one is posted.
            public Dictionary<int, List<ReviewModel>> Reviews { get; set; }
        }

        private static readonly Catalogue _catalogue = ReadCatalogue();

        private static string StatePath => Path.Combine(FileSystem.AppDataDirectory, "server.json");

        // The server outlives the app: read on every call, so a restarted app (or a new data folder) sees what is on disk.
        private static State Load()
        {
            var state = File.Exists(StatePath) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(StatePath)) : new State();
            state.Reviews = state.Reviews ?? Clone(_catalogue.Classes.ToDictionary(item => item.Id, item => item.Reviews));
            return state;
        }

        private static void Save(State state) => File.WriteAllText(StatePath, JsonConvert.SerializeObject(state));

        private static Catalogue ReadCatalogue()
        {
            using (var reader = new StreamReader(typeof(ApiService).Assembly.GetManifestResourceStream("catalogue.json")))
            {
                return JsonConvert.DeserializeObject<Catalogue>(reader.ReadToEnd());
            }
        }

        // The client sends its token with every call.
        private static Account LoggedIn(State state) => state.Accounts.Values.FirstOrDefault(account => account.Token != null && account.Token == Settings.PrivateAccessToken);

        private static Account Current(State state) => LoggedIn(state) ?? throw new UnauthorizedAccessException("Not logged in");

        public Task<bool> RegisterAsync(string username, string email, string password)
        {
            var state = Load();
            if (string.IsNullOrWhiteSpace(username) || state.Accounts.ContainsKey(username))
            {
                return Task.FromResult(false);
            }

            state.Accounts[username] = new Account
            {
                User = new UserModel { Username = username, DisplayName = username, Email = email },
                Password = password,
                RegisteredOn = DateTime.UtcNow
            };
            Save(state);
            return Task.FromResult(true);
        }

        public Task<LoginResultModel> LoginAsync(string username, string password)
        {
            var state = Load();
            if (!state.Accounts.TryGetValue(username, out var account) || account.Password != password)
            {
                return Task.FromResult<LoginResultModel>(null);
            }

            account.Token = Guid.NewGuid().ToString("N");
            Save(state);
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
            var state = Load();
            var removed = state.Accounts.Remove(Current(state).User.Username);
            Save(state);
            return Task.FromResult(removed);
        }

        public Task<bool> ChangePasswordAsync(string oldPassword, string newPassword)
        {
            var state = Load();
            var account = Current(state);
            if (account.Password != oldPassword)
            {
                return Task.FromResult(false);
            }

            account.Password = newPassword;
            Save(state);
            return Task.FromResult(true);
        }

        public Task<UserModel> GetUserAsync() => Task.FromResult(Current(Load()).User);

        public Task<bool> UpdateUserAsync(UserModel user)
        {
            var state = Load();
            var stored = Current(state).User;
            stored.DisplayName = user.DisplayName;
            stored.Email = user.Email;
            stored.FirstName = user.FirstName;
            stored.LastName = user.LastName;
            Save(state);
            return Task.FromResult(true);
        }

        public Task<SubscriptionInfoModel> GetSubscriptionInfoAsync()
        {
            return Task.FromResult(new SubscriptionInfoModel
            {
                SubscriptionName = "Free trial",
                SubscriptionStatusMessage = "Your free trial has ended.",
                NextSubcriptionPaymentDueDate = Current(Load()).RegisteredOn
            });
        }

        public Task<List<ProgramCategoryModel>> GetProgramCategoriesAsync()
        {
            return Task.FromResult(_catalogue.Categories
                .Select(category => new ProgramCategoryModel(category.Programs.Select(Clone)) { CategoryName = category.CategoryName, Description = category.Description })
                .ToList());
        }

        public Task<List<ClassModel>> GetClassesAsync(int programId) => Classes(Load(), item => item.ProgramId == programId);

        public Task<List<ClassModel>> GetBeginnerClassesAsync() => Classes(Load(), item => item.IsBeginner);

        public Task<ClassModel> GetClassAsync(int classId) => Task.FromResult(Show(Load(), Find(classId)));

        public Task<List<ClassModel>> GetFavoritesAsync()
        {
            var state = Load();
            var favorites = Current(state).Favorites;
            return Classes(state, item => favorites.Contains(item.Id));
        }

        public Task AddFavoriteAsync(int classId)
        {
            var state = Load();
            var favorites = Current(state).Favorites;
            if (!favorites.Contains(Find(classId).Id))
            {
                favorites.Add(classId);
                Save(state);
            }

            return Task.CompletedTask;
        }

        public Task RemoveFavoriteAsync(int classId)
        {
            var state = Load();
            Current(state).Favorites.Remove(classId);
            Save(state);
            return Task.CompletedTask;
        }

        public Task SaveNotesAsync(int classId, string notes)
        {
            var state = Load();
            Current(state).Notes[Find(classId).Id] = notes;
            Save(state);
            return Task.CompletedTask;
        }

        public Task PostReviewAsync(int classId, ReviewModel review)
        {
            var state = Load();
            state.Reviews[Find(classId).Id].Add(new ReviewModel
            {
                Id = state.Reviews.Values.SelectMany(item => item).Select(item => item.Id).DefaultIfEmpty().Max() + 1,
                Author = Current(state).User.Username,
                Rating = review.Rating,
                Message = review.Message
            });
            Save(state);
            return Task.CompletedTask;
        }

        public Task ReplyToReviewAsync(int reviewId, string text)
        {
            var state = Load();
            var author = Current(state).User.Username;
            state.Reviews.Values.SelectMany(item => item).First(item => item.Id == reviewId).Replies.Add($"{author}: {text}");
            Save(state);
            return Task.CompletedTask;
        }

        private ClassModel Find(int classId)
        {
            return _catalogue.Classes.FirstOrDefault(item => item.Id == classId) ?? throw new KeyNotFoundException($"No class {classId}");
        }

        private Task<List<ClassModel>> Classes(State state, Func<ClassModel, bool> filter)
        {
            return Task.FromResult(_catalogue.Classes.Where(filter).Select(item => Show(state, item)).ToList());
        }

        /// <summary>
        /// A copy for the client, with its reviews, the caller's notes and the reviews' average rating.
        /// </summary>
        private ClassModel Show(State state, ClassModel stored)
        {
            var shown = Clone(stored);
            shown.Reviews = state.Reviews[stored.Id];
            shown.Rating = shown.Reviews.Select(review => (double)review.Rating).DefaultIfEmpty().Average();
            var account = LoggedIn(state);
            shown.Notes = account != null && account.Notes.TryGetValue(stored.Id, out var notes) ? notes : null;
            return shown;
        }

        private static T Clone<T>(T value) => JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(value));
    }
}
