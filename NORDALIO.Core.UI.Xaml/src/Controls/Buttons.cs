using FFImageLoading.Forms;
using Xamarin.Forms;

namespace NORDALIO.Core.UI.Xaml.Controls
{
    /// <summary>
    /// A rounded button, filled with its background colour or drawn as an outline.
    /// </summary>
    public class RoundButton : Button
    {
        public static readonly BindableProperty FilledBackgroundProperty =
            BindableProperty.Create(nameof(FilledBackground), typeof(bool), typeof(RoundButton), true);

        public RoundButton()
        {
            CornerRadius = 20;
        }

        public bool FilledBackground
        {
            get => (bool)GetValue(FilledBackgroundProperty);
            set => SetValue(FilledBackgroundProperty, value);
        }
    }

    /// <summary>
    /// A button whose text wraps onto more lines, drawn by the platform's renderer.
    /// </summary>
    public class WordWrapButton : Button
    {
    }

    public class TintedCachedImage : CachedImage
    {
        public static readonly BindableProperty TintColorProperty =
            BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(TintedCachedImage), Color.Default);

        public Color TintColor
        {
            get => (Color)GetValue(TintColorProperty);
            set => SetValue(TintColorProperty, value);
        }
    }

    /// <summary>
    /// A frame that runs its Command when tapped.
    /// </summary>
    public class AnimatedFrame : Frame
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(System.Windows.Input.ICommand), typeof(AnimatedFrame));

        public AnimatedFrame()
        {
            GestureRecognizers.Add(new TapGestureRecognizer { Command = new Command(() => Command?.Execute(null)) });
        }

        public System.Windows.Input.ICommand Command
        {
            get => (System.Windows.Input.ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
    }
}
