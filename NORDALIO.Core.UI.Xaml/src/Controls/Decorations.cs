/*
 * Two layout controls that build their children in code. BenefitsBulletControl puts a bullet
 * beside a label bound to its own Text and LabelStyle. RepeatedImage rebuilds a row of identical
 * images whenever its source or count changes.
 */
using Xamarin.Forms;

namespace NORDALIO.Core.UI.Xaml.Controls
{
    /// <summary>
    /// One benefit of a bulleted list.
    /// </summary>
    public class BenefitsBulletControl : StackLayout
    {
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(BenefitsBulletControl));

        public static readonly BindableProperty LabelStyleProperty =
            BindableProperty.Create(nameof(LabelStyle), typeof(Style), typeof(BenefitsBulletControl));

        public BenefitsBulletControl()
        {
            Orientation = StackOrientation.Horizontal;
            var label = new Label();
            // The binding's source is the control itself, so the label follows Text and LabelStyle
            // whatever the control's BindingContext is.
            label.SetBinding(Label.TextProperty, new Binding(nameof(Text), source: this));
            // StyleProperty here is the inherited VisualElement one, so it sets the label's Style.
            label.SetBinding(StyleProperty, new Binding(nameof(LabelStyle), source: this));
            // The bullet gets no LabelStyle, so it keeps the default look while the text is
            // styled.
            Children.Add(new Label { Text = "•" });
            Children.Add(label);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public Style LabelStyle
        {
            get => (Style)GetValue(LabelStyleProperty);
            set => SetValue(LabelStyleProperty, value);
        }
    }

    /// <summary>
    /// The same image NumberOfImages times in a row, such as a rating's stars.
    /// </summary>
    public class RepeatedImage : StackLayout
    {
        public static readonly BindableProperty ImageSourceProperty =
            BindableProperty.Create(nameof(ImageSource), typeof(ImageSource), typeof(RepeatedImage),
                propertyChanged: (bindable, oldValue, newValue) => ((RepeatedImage)bindable).Build());

        public static readonly BindableProperty NumberOfImagesProperty =
            BindableProperty.Create(nameof(NumberOfImages), typeof(int), typeof(RepeatedImage), 0,
                propertyChanged: (bindable, oldValue, newValue) => ((RepeatedImage)bindable).Build());

        public RepeatedImage()
        {
            Orientation = StackOrientation.Horizontal;
        }

        public ImageSource ImageSource
        {
            get => (ImageSource)GetValue(ImageSourceProperty);
            set => SetValue(ImageSourceProperty, value);
        }

        public int NumberOfImages
        {
            get => (int)GetValue(NumberOfImagesProperty);
            set => SetValue(NumberOfImagesProperty, value);
        }

        private void Build()
        {
            // Clears first so that a new count replaces the row rather than adding to it: going
            // from 5 to 3 leaves 3 images.
            Children.Clear();
            // A count of zero or below leaves the row empty.
            for (var i = 0; i < NumberOfImages; i++)
            {
                // Every image shares the same ImageSource object.
                Children.Add(new Image { Source = ImageSource });
            }
        }
    }
}
