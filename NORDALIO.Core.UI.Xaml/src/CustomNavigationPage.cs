/*
 * Navigation page with a white background and white bar text, and a bar filled with a color from
 * the application resources.
 */
namespace NORDALIO.Core.UI.Xaml.Views
{
    public class CustomNavigationPage : Xamarin.Forms.NavigationPage
    {
        public CustomNavigationPage()
        {
            BackgroundColor = Xamarin.Forms.Color.White;
            BarTextColor = Xamarin.Forms.Color.White;
            // Application.Current must be set before this page is constructed.
            Xamarin.Forms.Application.Current.Resources.TryGetValue("BlackColorMenu", out var colorObject);
            // Unboxing throws if the key is missing or the resource is not a Color.
            var color = (Xamarin.Forms.Color)colorObject;
            BarBackground = new Xamarin.Forms.SolidColorBrush(color);
        }
    }
}
