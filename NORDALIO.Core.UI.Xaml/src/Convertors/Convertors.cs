/*
 * Value converters for XAML bindings turn view-model values into display text, resource colours,
 * star opacities, visibility flags and rounded ratings. All of them except InverseBooleanConverter
 * derive from OneWayConverter, so they convert only from source to target. Several take a limit or
 * a star number from the binding's converter parameter.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using NORDALIO.Core.BusinessLogic.Models.Views;
using NORDALIO.Core.UI.Xaml.ViewModels;

namespace NORDALIO.Core.UI.Xaml.Convertors
{
    /// <summary>
    /// Base of the one-way converters.
    /// </summary>
    public abstract class OneWayConverter : IValueConverter
    {
        public abstract object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        /// <summary>
        /// Any binding that writes back through a derived converter gets NotSupportedException, so
        /// use these only in one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

    public class InverseBooleanConverter : IValueConverter
    {
        /// <summary>
        /// The value must be a boxed bool, or the cast throws. Negating in both directions keeps a
        /// two-way bound flag consistent.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => !(bool)value;
    }

    public class CountOfSelectedClassesToTextConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-ClassModel collection counts as zero. Example: four classes with two
            // marked gives "2 classes selected"; only a count of exactly one uses the singular.
            var count = (value as IEnumerable<ClassModel>)?.Count(item => item.IsSelected) ?? 0;
            return count == 1 ? "1 class selected" : $"{count} classes selected";
        }
    }

    public class MenuItemStateToColorConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Selected items get DarkPurpleColor and every other state gets BlackColor, both read
            // from the application's resources on each conversion.
            var key = (MenuItemState)value == MenuItemState.Selected ? "DarkPurpleColor" : "BlackColor";
            return Application.Current.Resources[key];
        }
    }

    /// <summary>
    /// "n/max": how much of the allowed length a text uses.
    /// </summary>
    public class StringToTextLengthStringConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter is printed as given. Example: "hello" with parameter 100 gives
            // "5/100", and a null text gives "0/100".
            return $"{(value as string)?.Length ?? 0}/{parameter}";
        }
    }

    /// <summary>
    /// Star n (the parameter) is lit when the rating reaches it.
    /// </summary>
    public class RatingToStarOpacityConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Convert.ToInt32 rounds halves to even, so a rating of 3.5 becomes 4 and lights star
            // 4, while 2.5 becomes 2. Unlit stars get 0.3.
            return System.Convert.ToInt32(value) >= System.Convert.ToInt32(parameter) ? 1d : 0.3d;
        }
    }

    public class ProgramCategoryModelToVisiblityConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, any other type, or a Count of zero all give false.
            return value is ProgramCategoryModel category && category.Count > 0;
        }
    }

    public class StringCaseConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and non-string values give null.
            return (value as string)?.ToUpper(culture);
        }
    }

    public class ListStringsToStringConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Example: ["Stretch", "Breathe"] gives "• Stretch" and "• Breathe" on separate lines.
            // An empty list gives an empty string.
            return value is IEnumerable<string> lines ? string.Join(Environment.NewLine, lines.Select(line => "• " + line)) : null;
        }
    }

    /// <summary>
    /// A rating to one decimal, as the stars show it.
    /// </summary>
    public class ClassRatingConverter : OneWayConverter
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Example: 4.26 shows as 4.3, and a null value converts to 0.
            return Math.Round(System.Convert.ToDouble(value), 1);
        }
    }
}
