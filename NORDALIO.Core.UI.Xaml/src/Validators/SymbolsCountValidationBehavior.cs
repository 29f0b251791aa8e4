/*
 * Attaches a text-change handler to an Entry and detaches it again. Text longer than MaxLength is
 * cut back to its first MaxLength characters.
 */
using Xamarin.Forms;

namespace NORDALIO.Core.UI.Xaml.Validators
{
    /// <summary>
    /// Keeps an entry's text to MaxLength characters.
    /// </summary>
    public class SymbolsCountValidationBehavior : Behavior<Entry>
    {
        public int MaxLength { get; set; }

        protected override void OnAttachedTo(Entry entry)
        {
            base.OnAttachedTo(entry);
            entry.TextChanged += TextChanged;
        }

        protected override void OnDetachingFrom(Entry entry)
        {
            entry.TextChanged -= TextChanged;
            base.OnDetachingFrom(entry);
        }

        private void TextChanged(object sender, TextChangedEventArgs e)
        {
            // Example: with MaxLength 5, typing "abcdefg" leaves "abcde". Setting Text raises
            // TextChanged again, but the shortened text passes the check, so the handler does not
            // loop.
            if (e.NewTextValue != null && e.NewTextValue.Length > MaxLength)
            {
                ((Entry)sender).Text = e.NewTextValue.Substring(0, MaxLength);
            }
        }
    }
}
