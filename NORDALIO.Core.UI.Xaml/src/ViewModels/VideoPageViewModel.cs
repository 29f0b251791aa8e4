/*
 * Holds what the video page shows: the URL and caption passed as navigation parameters, whether
 * the back button is visible, and the player's media state. Each initialization adds one to the
 * played-classes count in Settings. The base class's connectivity flag is also exposed as
 * IsInternet.
 */
using System.Windows.Input;
using Prism.Navigation;
using NORDALIO.Core.BusinessLogic.Extensions;
using NORDALIO.Core.BusinessLogic.Helpers;
using NORDALIO.Core.UI.Xaml.Controls.VideoPlayer;

namespace NORDALIO.Core.UI.Xaml.ViewModels
{
    public class VideoPageViewModel : ViewModelBase
    {
        private string _url;
        private string _caption;
        /// <summary>
        /// Starts true, so the back button shows until HideBackCommand runs.
        /// </summary>
        private bool _isBackVisible = true;
        private MediaStateEnum _mediaState;

        public VideoPageViewModel(INavigationService navigationService)
            : base(navigationService)
        {
            // IsInternet has no field and only mirrors IsInternetConnectivity. When the base
            // raises a change for that name, this handler raises IsInternet too, so bindings to it
            // stay current.
            PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName == nameof(IsInternetConnectivity))
                {
                    RaisePropertyChanged(nameof(IsInternet));
                }
            };
        }

        public string Url
        {
            get => _url;
            set => SetProperty(ref _url, value);
        }

        public string Caption
        {
            get => _caption;
            set => SetProperty(ref _caption, value);
        }

        public bool IsInternet => IsInternetConnectivity;

        public bool IsBackVisible
        {
            get => _isBackVisible;
            set => SetProperty(ref _isBackVisible, value);
        }

        // Set by the player; the page closes itself when it is Finished.
        public MediaStateEnum MediaState
        {
            get => _mediaState;
            set => SetProperty(ref _mediaState, value);
        }

        public ICommand DisplayBackCommand => new SingleExecutionCommand(() => IsBackVisible = true);

        public ICommand HideBackCommand => new SingleExecutionCommand(() => IsBackVisible = false);

        public override void Initialize(INavigationParameters parameters)
        {
            Url = (string)parameters[ConstantHelper.VideoUrlParameter];
            Caption = (string)parameters[ConstantHelper.VideoCaptionParameter];
            // The count rises each time the page is initialized, before and regardless of whether
            // playback succeeds.
            Settings.NumPlayedClasses++;
        }
    }
}
