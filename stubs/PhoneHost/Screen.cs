// Stand-in for the phone's screen and finger: prints what the app shows, numbered where it can
// be touched, and carries out touches and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using NORDALIO.Core.UI.Xaml.Controls;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace PhoneHost
{
    public class Screen
    {
        private readonly List<View> _touchable = new List<View>();
        private readonly StringBuilder _text = new StringBuilder();
        private Page _appeared;

        /// <summary>
        /// The popup on top, else the menu while it is open, else the current page.
        /// </summary>
        public static Page Shown
        {
            get
            {
                var popup = PopupNavigation.Instance.PopupStack.LastOrDefault();
                if (popup != null)
                {
                    return popup;
                }

                Page page = Application.Current.MainPage;
                if (page is MasterDetailPage menu)
                {
                    page = menu.IsPresented ? menu.Master : menu.Detail;
                }

                return (page as NavigationPage)?.CurrentPage ?? page;
            }
        }

        public string Render()
        {
            Appear();
            _touchable.Clear();
            _text.Clear();
            var page = Shown;
            _text.AppendLine(page is PopupPage ? $"=== {page.GetType().Name} ===" : $"=== {page.Title} ===");
            if (page is CustomContentPage custom)
            {
                foreach (var item in custom.VisibleToolbarItems)
                {
                    Add(item, $"[toolbar] {item.Text}");
                }
            }

            Walk(page);
            return _text.ToString();
        }

        /// <summary>
        /// Carries out one command; returns what went wrong, or null.
        /// </summary>
        public string Run(string line)
        {
            var words = line.Trim().Split(' ', 3);
            View view = words.Length > 1 && int.TryParse(words[1], out var number) && number >= 1 && number <= _touchable.Count ? _touchable[number - 1] : null;
            switch (words[0])
            {
                case "tap" when view is Switch || view is CheckBox:
                case "toggle" when view is Switch || view is CheckBox:
                    Toggle(view);
                    break;
                case "tap" when view != null:
                    Tap(view);
                    break;
                case "type" when view is InputView input:
                    // The text arrives whole, so TextChanged fires once and Completed is never
                    // sent, unlike typing on a device.
                    input.Text = words.Length > 2 ? words[2] : string.Empty;
                    break;
                case "back":
                    if (PopupNavigation.Instance.PopupStack.Count > 0)
                    {
                        PopupNavigation.Instance.PopAsync();
                    }
                    else if (Application.Current.MainPage is MasterDetailPage open && open.IsPresented)
                    {
                        open.IsPresented = false;
                    }
                    else
                    {
                        Application.Current.MainPage.SendBackButtonPressed();
                    }

                    break;
                case "menu" when Application.Current.MainPage is MasterDetailPage menu:
                    menu.IsPresented = true;
                    break;
                case "offline":
                    Connectivity.SetNetworkAccess(NetworkAccess.None);
                    break;
                case "online":
                    Connectivity.SetNetworkAccess(NetworkAccess.Internet);
                    break;
                default:
                    return "Commands: tap N, type N text, toggle N, back, menu, offline, online, quit";
            }

            return null;
        }

        /// <summary>
        /// What a finger does: a button's click and the view's tap gestures, unless it is disabled.
        /// </summary>
        private static void Tap(View view)
        {
            // Only IsEnabled is checked: an InputTransparent view still takes the tap here, where
            // on a device the touch passes through it.
            if (!view.IsEnabled)
            {
                return;
            }

            // The tap gestures go first, as a popup's button that closes it and then runs its
            // command expects.
            foreach (var gesture in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
            {
                gesture.SendTapped(view);
            }

            (view as Button)?.SendClicked();
        }

        private static void Toggle(View view)
        {
            if (view is Switch toggle)
            {
                toggle.IsToggled = !toggle.IsToggled;
            }
            else if (view is CheckBox box)
            {
                box.IsChecked = !box.IsChecked;
            }
        }

        // The platform tells a page when it comes on screen and when it leaves.
        private void Appear()
        {
            var shown = Shown;
            if (shown != _appeared)
            {
                // Appearing and Disappearing are sent only when the screen is next printed, not
                // while the navigation runs as on a device.
                _appeared?.SendDisappearing();
                _appeared = shown;
                shown.SendAppearing();
            }
        }

        private void Walk(Element element)
        {
            // Only IsVisible hides here: a view with zero opacity, or one covered by another, is
            // still printed and numbered, though a device would not show it.
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }

            var view = element as View;
            var tappable = view != null && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();
            switch (element)
            {
                case Button button:
                    Add(button, $"({button.Text}){(button.IsEnabled ? string.Empty : " disabled")}");
                    return;
                case Entry entry:
                    Add(entry, $"entry: {(entry.IsPassword ? new string('*', entry.Text?.Length ?? 0) : entry.Text)}");
                    return;
                case Editor editor:
                    Add(editor, $"editor: {editor.Text} ({editor.Placeholder})");
                    return;
                case Switch toggle:
                    Add(toggle, $"switch: {(toggle.IsToggled ? "on" : "off")}");
                    return;
                case CheckBox box:
                    Add(box, $"checkbox: [{(box.IsChecked ? "x" : " ")}]");
                    return;
                case ActivityIndicator indicator when indicator.IsRunning:
                    _text.AppendLine("(working...)");
                    return;
                case CollectionView collection:
                    Realise(collection);
                    return;
                case View _ when tappable && !HasTouchable(view):
                    Add(view, Texts(view) is var texts && texts.Length > 0 ? texts : "(tap)");
                    return;
                case View _ when tappable:
                    // Touching around what it holds, such as a popup's background.
                    Add(view, "(tap around)");
                    break;
                // A row of text, such as a bullet and its line, reads as one line.
                case StackLayout row when row.Orientation == StackOrientation.Horizontal && !HasTouchable(row):
                    _text.AppendLine(Texts(row));
                    return;
                case Label label when !string.IsNullOrWhiteSpace(Texts(label)):
                    _text.AppendLine(Texts(label));
                    return;
            }

            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
            {
                Walk(child);
            }
        }

        /// <summary>
        /// A CollectionView's items made from its templates, as the platform would.
        /// </summary>
        private void Realise(CollectionView collection)
        {
            var items = collection.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            // Only a string empty view is printed; a View or an EmptyViewTemplate is left out,
            // though Xamarin.Forms shows those too.
            if (items.Count == 0 && collection.EmptyView is string empty)
            {
                _text.AppendLine(empty);
            }

            foreach (var item in items)
            {
                if (collection.IsGrouped)
                {
                    // The collection's Header and Footer and its GroupFooterTemplate are never
                    // shown here, unlike Xamarin.Forms.
                    Show(collection, collection.GroupHeaderTemplate, item);
                    foreach (var child in (IEnumerable)item)
                    {
                        Show(collection, collection.ItemTemplate, child);
                    }
                }
                else
                {
                    // Every item is realised at once and nothing scrolls, so
                    // RemainingItemsThresholdReached and Scrolled never fire as they would on a
                    // device.
                    Show(collection, collection.ItemTemplate, item);
                }
            }
        }

        private void Show(CollectionView collection, DataTemplate template, object item)
        {
            if (template is DataTemplateSelector selector)
            {
                template = selector.SelectTemplate(item, collection);
            }

            if (template?.CreateContent() is View view)
            {
                view.Parent = collection;
                view.BindingContext = item;
                Walk(view);
            }
        }

        private void Add(View view, string text)
        {
            _touchable.Add(view);
            _text.AppendLine($"[{_touchable.Count}] {text}");
        }

        private static bool HasTouchable(Element element)
        {
            return ((IElementController)element).LogicalChildren.Any(child =>
                child is Button || child is InputView || child is Switch || child is CheckBox
                || (child as View)?.GestureRecognizers.Count > 0 || HasTouchable(child));
        }

        private static string Texts(Element element)
        {
            switch (element)
            {
                case Label label:
                    return label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(span => span.Text)) : label.Text;
                case Image image:
                    return $"<{(image.Source as FileImageSource)?.File ?? "image"}>";
            }

            return string.Join(" ", ((IElementController)element).LogicalChildren
                .Where(child => !(child is VisualElement visual) || visual.IsVisible)
                .Select(Texts)
                .Where(text => !string.IsNullOrWhiteSpace(text)));
        }
    }
}
