/*
 * Lets the user rate a class and write a review, then posts it and goes back. The class arrives as
 * a navigation parameter in Initialize. The review object is created once per view model, with its
 * author taken from Settings at construction.
 */
using System.Windows.Input;
using Acr.UserDialogs;
using Prism.Commands;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.BusinessLogic.Models.Views;
using NORDALIO.Core.BusinessLogic.Services.Contracts;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class WriteReviewPageViewModel : ViewModelBase
    {
        private readonly IApiService _apiService;
        private ClassModel _class;

        public WriteReviewPageViewModel(INavigationService navigationService, IApiService apiService)
            : base(navigationService)
        {
            _apiService = apiService;
        }

        /// <summary>
        /// Null until Initialize has stored the class.
        /// </summary>
        public string ContentTitle => _class?.Name;

        public string Author => Settings.Username ?? string.Empty;

        public string RateText => "Tap a star to rate this class";

        /// <summary>
        /// Settings.Username is read when the view model is created, so a later login does not
        /// change this author. The service is passed the whole review on Done.
        /// </summary>
        public ReviewModel Review { get; } = new ReviewModel { Author = Settings.Username };

        /// <summary>
        /// The tapped star's number becomes the rating as it is, and each tap replaces it: tapping
        /// 3 then 5 leaves 5.
        /// </summary>
        public ICommand StarTappedCommand => new DelegateCommand<int>(stars => Review.Rating = stars);

        public ICommand CancelCommand => new SingleExecutionCommand(() => NavigationService.GoBackAsync());

        public ICommand DoneCommand => new SingleExecutionCommand(async () =>
        {
            // A rating of 0 is taken to mean no star was tapped, so both a star and a non-blank
            // message are required before posting.
            if (Review.Rating == 0 || string.IsNullOrWhiteSpace(Review.Message))
            {
                UserDialogs.Instance.Alert("Please rate the class and write your review");
                return;
            }

            await _apiService.PostReviewAsync(_class.Id, Review);
            // Goes back only after the post completes; if PostReviewAsync throws, this line is not
            // reached and the page stays.
            await NavigationService.GoBackAsync();
        });

        public override void Initialize(INavigationParameters parameters)
        {
            _class = (ClassModel)parameters[ConstantHelper.ClassParameter];
            // ContentTitle reads a plain field without notification, so its change is raised by
            // hand once the class is stored.
            RaisePropertyChanged(nameof(ContentTitle));
        }
    }
}
