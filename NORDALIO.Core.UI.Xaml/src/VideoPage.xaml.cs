/*
 * Shows a video player page whose back button is placed per platform, and closes itself when
 * playback finishes or the user goes back. The page listens to its view model's PropertyChanged
 * only while shown. It also turns off the menu page's gesture while visible and turns it back on
 * when hidden. Every close path ends in Finalize, which disposes the player and pops the page on
 * the main thread.
 */
using System;
using System.ComponentModel;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using NORDALIO.Core.UI.Xaml.Controls;
using NORDALIO.Core.UI.Xaml.Controls.VideoControl;
using NORDALIO.Core.UI.Xaml.ViewModels;

namespace NORDALIO.Core.UI.Xaml.Views
{
	public partial class VideoPage : CustomContentPage
	{
		/// <summary>
		/// Set to true by Finalize once closing has begun.
		/// </summary>
		public bool IsClosing { get; private set; }
		private VideoPageViewModel _viewModel;
		private MenuPage _masterPage = null;

		public VideoPage()
		{
			InitializeComponent();

			// To make sure there is no overlay for the status bar
			Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(On<iOS>(), true);

			// Platforms other than iOS and Android keep this empty rectangle.
			var bounds = new Rectangle();
			if (Device.RuntimePlatform == Device.iOS)
			{
				bounds = new Rectangle(25, 120, 60, 40);
			}
			else if (Device.RuntimePlatform == Device.Android)
			{
				bounds = new Rectangle(12, 10, 60, 43);
			}

			AbsoluteLayout.SetLayoutBounds(backButton, bounds);
		}

		private void HandleBindingContextChanged(object sender, EventArgs e)
		{
			// Detaches from the previous view model so its finished state can no longer close this
			// page.
			if (_viewModel != null)
				_viewModel.PropertyChanged -= ViewModelPropertyChanged;

			if (BindingContext != null)
			{
				_viewModel = BindingContext as VideoPageViewModel;
				_viewModel.PropertyChanged += ViewModelPropertyChanged;
			}
		}

		private void ViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(VideoPageViewModel.MediaState) &&
				_viewModel.MediaState == Controls.VideoPlayer.MediaStateEnum.Finished)
			{
				Finalize();
			}
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();

			// Kept so OnDisappearing can turn the same page's gesture back on.
			_masterPage = Application.Current.MainPage as MenuPage;
			if (_masterPage != null)
				_masterPage.IsGestureEnabled = false;

			// Reattaches what OnDisappearing detached, so finished playback still closes the page.
			if (_viewModel != null)
			{
				// Removing before adding keeps a single subscription when the handler is already
				// attached.
				_viewModel.PropertyChanged -= ViewModelPropertyChanged;
				_viewModel.PropertyChanged += ViewModelPropertyChanged;
			}
		}

		protected override void OnDisappearing()
		{
			if (_viewModel != null)
				_viewModel.PropertyChanged -= ViewModelPropertyChanged;

			if (_masterPage != null)
				_masterPage.IsGestureEnabled = true;

			base.OnDisappearing();
		}

		private void Finalize(bool goBack = true)
		{
			Device.BeginInvokeOnMainThread(() =>
			{
				IsClosing = true;
				
				// The dispose command runs only if it exists and reports it can execute.
				if (videoPlayer?.DisposeCommand?.CanExecute(null) == true)
				{
					videoPlayer?.DisposeCommand?.Execute(null);
				}

				if (goBack)
				{
					Navigation.PopAsync();
				}
			});
		}

		private async void BackButtonTapped(object sender, EventArgs e)
		{
			// Disabled so a second tap or hardware back can't raise another prompt or pop the page twice.
			if (!backButton.IsEnabled)
				return;
			backButton.IsEnabled = false;
			
			if (Device.RuntimePlatform == Device.Android && videoPlayer.IsCasting)
			{
				// A true result means "Stop Playback" was chosen.
				var result = await UserDialogs.Instance.ConfirmAsync("You are casting your video, would you like to stop the playback or allow it to continue?",null, "Stop Playback", "Keep Playing");
				if (result)
				{
					videoPlayer?.StopCastingCommand.Execute(null);
				}
			}
			// Runs after either answer, so the page closes in both cases.
			Finalize();
		}

		protected override bool OnBackButtonPressed()
		{
			BackButtonTapped(this, EventArgs.Empty);
			// Returning true stops the default back navigation, so the page is popped only by
			// Finalize.
			return true;
		}
	}
}
