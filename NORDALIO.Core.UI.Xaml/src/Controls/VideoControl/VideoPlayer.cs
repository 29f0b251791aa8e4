/*
 * Defines the media state enum and the video view's bindable properties. No property reacts to
 * being set, so the renderer has to watch PropertyChanged to start, stop or switch a video. The
 * enum sits in its own namespace, named like the class, and a using alias brings it in. Inside the
 * VideoControl namespace, writing VideoPlayer.MediaStateEnum would resolve VideoPlayer to the
 * class and fail to compile.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using MediaStateEnum = NORDALIO.Core.UI.Xaml.Controls.VideoPlayer.MediaStateEnum;

namespace NORDALIO.Core.UI.Xaml.Controls.VideoPlayer
{
    /// <summary>
    /// Idle comes first, so it is default(MediaStateEnum) as well as MediaState's declared starting
    /// value.
    /// </summary>
    public enum MediaStateEnum
    {
        Idle,
        Playing,
        Paused,
        Finished
    }
}

namespace NORDALIO.Core.UI.Xaml.Controls.VideoControl
{
    /// <summary>
    /// The video view. Playing is the device renderer's work: the renderer reads the source and the
    /// options, and sets the state (MediaState, IsBuffering, IsCasting...) and the commands here.
    /// </summary>
    public class VideoPlayer : View
    {
        public static readonly BindableProperty VideoSourceProperty = Create(nameof(VideoSource), typeof(string), null);
        public static readonly BindableProperty AutoPlayProperty = Create(nameof(AutoPlay), typeof(bool), false);
        /// <summary>
        /// The flags default to false, except IsInternet, which starts true.
        /// </summary>
        public static readonly BindableProperty AreControlsDisplayedProperty = Create(nameof(AreControlsDisplayed), typeof(bool), false);
        public static readonly BindableProperty CaptionProperty = Create(nameof(Caption), typeof(string), null);
        public static readonly BindableProperty IsInternetProperty = Create(nameof(IsInternet), typeof(bool), true);
        public static readonly BindableProperty MediaStateProperty = Create(nameof(MediaState), typeof(MediaStateEnum), MediaStateEnum.Idle);
        /// <summary>
        /// No property coerces or checks its value, so any mix the renderer writes, such as Paused
        /// while IsBuffering is set, is stored as given.
        /// </summary>
        public static readonly BindableProperty IsBufferingProperty = Create(nameof(IsBuffering), typeof(bool), false);
        public static readonly BindableProperty IsNoInternetAlertVisibleProperty = Create(nameof(IsNoInternetAlertVisible), typeof(bool), false);
        public static readonly BindableProperty IsCastingProperty = Create(nameof(IsCasting), typeof(bool), false);
        /// <summary>
        /// Each command is null until it is assigned, so callers must check for null before calling
        /// Execute.
        /// </summary>
        public static readonly BindableProperty DisplayBackCommandProperty = Create(nameof(DisplayBackCommand), typeof(ICommand), null);
        public static readonly BindableProperty HideBackCommandProperty = Create(nameof(HideBackCommand), typeof(ICommand), null);
        public static readonly BindableProperty DisposeCommandProperty = Create(nameof(DisposeCommand), typeof(ICommand), null);
        public static readonly BindableProperty StopCastingCommandProperty = Create(nameof(StopCastingCommand), typeof(ICommand), null);

        /// <summary>
        /// Unlike ExtendedGrid's helper, this registers no change callback, because the view only
        /// holds values.
        /// </summary>
        private static BindableProperty Create(string name, Type type, object defaultValue)
        {
            return BindableProperty.Create(name, type, typeof(VideoPlayer), defaultValue);
        }

        public string VideoSource { get => (string)GetValue(VideoSourceProperty); set => SetValue(VideoSourceProperty, value); }
        public bool AutoPlay { get => (bool)GetValue(AutoPlayProperty); set => SetValue(AutoPlayProperty, value); }
        public bool AreControlsDisplayed { get => (bool)GetValue(AreControlsDisplayedProperty); set => SetValue(AreControlsDisplayedProperty, value); }
        public string Caption { get => (string)GetValue(CaptionProperty); set => SetValue(CaptionProperty, value); }
        public bool IsInternet { get => (bool)GetValue(IsInternetProperty); set => SetValue(IsInternetProperty, value); }
        public MediaStateEnum MediaState { get => (MediaStateEnum)GetValue(MediaStateProperty); set => SetValue(MediaStateProperty, value); }
        public bool IsBuffering { get => (bool)GetValue(IsBufferingProperty); set => SetValue(IsBufferingProperty, value); }
        public bool IsNoInternetAlertVisible { get => (bool)GetValue(IsNoInternetAlertVisibleProperty); set => SetValue(IsNoInternetAlertVisibleProperty, value); }
        public bool IsCasting { get => (bool)GetValue(IsCastingProperty); set => SetValue(IsCastingProperty, value); }
        public ICommand DisplayBackCommand { get => (ICommand)GetValue(DisplayBackCommandProperty); set => SetValue(DisplayBackCommandProperty, value); }
        public ICommand HideBackCommand { get => (ICommand)GetValue(HideBackCommandProperty); set => SetValue(HideBackCommandProperty, value); }
        public ICommand DisposeCommand { get => (ICommand)GetValue(DisposeCommandProperty); set => SetValue(DisposeCommandProperty, value); }
        public ICommand StopCastingCommand { get => (ICommand)GetValue(StopCastingCommandProperty); set => SetValue(StopCastingCommandProperty, value); }
    }
}
