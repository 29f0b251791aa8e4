/*
 * Lists the server calls the view models await. They cover account setup and upkeep, the user's
 * profile and subscription, and the catalogue of categories, programs and classes, with each
 * class's favourites, notes and reviews.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NORDALIO.Core.BusinessLogic.Models.Api;
using NORDALIO.Core.BusinessLogic.Models.Views;

namespace NORDALIO.Core.BusinessLogic.Services.Contracts
{
    /// <summary>
    /// The app's server. Calls after login act for the account of Settings.PrivateAccessToken.
    /// </summary>
    public interface IApiService
    {
        Task<bool> RegisterAsync(string username, string email, string password);

        /// <returns>null when the username or password is wrong.</returns>
        Task<LoginResultModel> LoginAsync(string username, string password);

        Task<bool> DeleteAccountAsync();

        Task<bool> ChangePasswordAsync(string oldPassword, string newPassword);

        Task<UserModel> GetUserAsync();

        Task<bool> UpdateUserAsync(UserModel user);

        Task<SubscriptionInfoModel> GetSubscriptionInfoAsync();

        Task<List<ProgramCategoryModel>> GetProgramCategoriesAsync();

        /// <summary>
        /// programId is a ProgramModel.Id.
        /// </summary>
        Task<List<ClassModel>> GetClassesAsync(int programId);

        Task<List<ClassModel>> GetBeginnerClassesAsync();

        Task<ClassModel> GetClassAsync(int classId);

        Task<List<ClassModel>> GetFavoritesAsync();

        /// <summary>
        /// Favourites, notes and reviews are keyed by ClassModel.Id; only ReplyToReviewAsync takes
        /// a ReviewModel.Id instead.
        /// </summary>
        Task AddFavoriteAsync(int classId);

        Task RemoveFavoriteAsync(int classId);

        Task SaveNotesAsync(int classId, string notes);

        Task PostReviewAsync(int classId, ReviewModel review);

        Task ReplyToReviewAsync(int reviewId, string text);
    }
}
