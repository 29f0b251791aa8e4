/*
 * Backs the class details page. Prism passes a class id to Initialize, and every arrival on the
 * page reloads the full ClassModel from the API by that id. Commands play the video, save notes,
 * reply to reviews, open the review page and add favorites. All but playback first pass
 * RequireAccountAsync. The view's code-behind calls RequireAccountAsync and ReplyToReviewCommand
 * directly.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Models.Views;
using NORDALIO.Core.BusinessLogic.Services.Contracts;
using NORDALIO.Core.UI.Xaml.Extensions;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class ClassDetailsPageViewModel : ViewModelBase
    {
        private readonly IApiService _apiService;
        private ClassModel _class;
        /// <summary>
        /// The id of the class shown. It comes from Initialize and keys every API call, independent
        /// of whether Class has loaded.
        /// </summary>
        private int _classId;

        public ClassDetailsPageViewModel(INavigationService navigationService, IApiService apiService)
            : base(navigationService)
        {
            _apiService = apiService;
        }

        public ClassModel Class
        {
            get => _class;
            set => SetProperty(ref _class, value);
        }

        /// <summary>
        /// Plays the video of the class last loaded by OnNavigatedTo.
        /// </summary>
        public ICommand PlayCommand => new SingleExecutionCommand(() => PlayAsync(Class.VideoUrl, Class.Name));

        public ICommand SaveNotesCommand => new DelegateCommand<string>(async notes =>
        {
            if (await RequireAccountAsync())
            {
                await _apiService.SaveNotesAsync(_classId, notes);
                // Only the notes field of the loaded model is updated, instead of fetching the
                // whole class again.
                Class.Notes = notes;
            }
        });

        /// <summary>
        /// Item1 is the review being answered and Item2 the reply text. After posting, the class is
        /// reloaded, so the new reply appears with its review.
        /// </summary>
        public ICommand ReplyToReviewCommand => new DelegateCommand<Tuple<ReviewModel, string>>(async reply =>
        {
            if (await RequireAccountAsync())
            {
                await _apiService.ReplyToReviewAsync(reply.Item1.Id, reply.Item2);
                Class = await _apiService.GetClassAsync(_classId);
            }
        });

        public ICommand WriteReviewCommand => new SingleExecutionCommand(async () =>
        {
            if (await RequireAccountAsync())
            {
                // The review page receives the whole loaded ClassModel, while this page itself
                // receives only an id.
                await NavigationService.NavigateAsync(NavigationExtensions.PageName<WriteReviewPageViewModel>(), new NavigationParameters
                {
                    { ConstantHelper.ClassParameter, Class }
                });
            }
        });

        public ICommand AddToFavoritesCommand => new SingleExecutionCommand(async () =>
        {
            if (await RequireAccountAsync())
            {
                await _apiService.AddFavoriteAsync(_classId);
                UserDialogs.Instance.Alert("Added to your favorites");
            }
        });

        /// <summary>
        /// Notes, reviews, replies and favorites need a login; without one the access popup opens.
        /// </summary>
        public Task<bool> RequireAccountAsync() => RequireLoginAsync(ConstantHelper.NeedAccountToProceedPopup);

        public override void Initialize(INavigationParameters parameters)
        {
            // The parameter must be a boxed int, as ClassesPageViewModel sends. A missing key or
            // other type fails here.
            _classId = (int)parameters[ConstantHelper.ClassParameter];
        }

        /// <summary>
        /// Loaded on every arrival, so a review written meanwhile shows.
        /// </summary>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // Prism calls Initialize before OnNavigatedTo, so _classId is set when this runs.
            // Returning from the review page reloads the class as well.
            Class = await _apiService.GetClassAsync(_classId);
        }
    }
}
