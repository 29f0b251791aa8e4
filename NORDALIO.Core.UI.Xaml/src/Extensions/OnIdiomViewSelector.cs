/*
 * Sets the view's content to a new instance of the Tablet type on tablets and of the Phone type on
 * any other idiom, choosing again each time either property is set.
 */
using System;
using Xamarin.Forms;

namespace NORDALIO.Core.UI.Xaml.Extensions
{
    /// <summary>
    /// Shows a new view of the Phone or the Tablet type, by the device's idiom.
    /// </summary>
    public class OnIdiomViewSelector : ContentView
    {
        private Type _phone;
        private Type _tablet;

        public Type Phone
        {
            get => _phone;
            set
            {
                _phone = value;
                Select();
            }
        }

        public Type Tablet
        {
            get => _tablet;
            set
            {
                _tablet = value;
                Select();
            }
        }

        private void Select()
        {
            var type = Device.Idiom == TargetIdiom.Tablet ? _tablet : _phone;
            // A null pick keeps the current content, and a pick matching the shown type is not
            // rebuilt.
            if (type != null && Content?.GetType() != type)
            {
                Content = (View)Activator.CreateInstance(type);
            }
        }
    }
}
