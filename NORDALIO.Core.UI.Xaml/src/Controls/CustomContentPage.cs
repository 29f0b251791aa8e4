/*
 * Lets a page declare its own navigation bar buttons, split into primary and secondary sets, and
 * keeps them bound to the page's view model. VisibleToolbarItems raises no change event, so
 * whatever draws the bar has to reread it when the flag or the collection changes.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;

namespace NORDALIO.Core.UI.Xaml.Controls
{
    /// <summary>
    /// A page whose navigation bar shows its own buttons: the primary ones, or the secondary ones
    /// while IsShownSecondaryToolbar is true.
    /// </summary>
    public class CustomContentPage : ContentPage
    {
        public static readonly BindableProperty IsShownSecondaryToolbarProperty =
            BindableProperty.Create(nameof(IsShownSecondaryToolbar), typeof(bool), typeof(CustomContentPage), false);

        public ObservableCollection<NavigationBarButton> CustomToolbarItems { get; } = new ObservableCollection<NavigationBarButton>();

        public bool IsShownSecondaryToolbar
        {
            get => (bool)GetValue(IsShownSecondaryToolbarProperty);
            set => SetValue(IsShownSecondaryToolbarProperty, value);
        }

        /// <summary>
        /// Built anew on each read. With IsShownSecondaryToolbar false, it returns the buttons
        /// whose IsSecondary is false, in the order they were declared.
        /// </summary>
        public NavigationBarButton[] VisibleToolbarItems => CustomToolbarItems.Where(item => item.IsSecondary == IsShownSecondaryToolbar).ToArray();

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // The buttons are not children of the page, so they would not inherit its
            // BindingContext; this passes it on at each change. Buttons added later get it only at
            // the next change.
            foreach (var item in CustomToolbarItems)
            {
                SetInheritedBindingContext(item, BindingContext);
            }
        }
    }

    public class NavigationBarButton : Button
    {
        public static readonly BindableProperty IsSecondaryProperty =
            BindableProperty.Create(nameof(IsSecondary), typeof(bool), typeof(NavigationBarButton), false);

        public bool IsSecondary
        {
            get => (bool)GetValue(IsSecondaryProperty);
            set => SetValue(IsSecondaryProperty, value);
        }
    }
}
