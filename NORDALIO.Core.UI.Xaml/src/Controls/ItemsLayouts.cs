/*
 * ExtendedGrid turns ItemsSource into views from ItemTemplate and places them row by row. Any
 * change to its four properties rebuilds all children from scratch. It does not watch the
 * collection, so adding items after it is set changes nothing; only assigning a different
 * collection rebuilds. TagsLayout is the same grid set to a single row.
 */
using System;
using System.Collections;
using System.Linq;
using Xamarin.Forms;

namespace NORDALIO.Core.UI.Xaml.Controls
{
    /// <summary>
    /// A grid of views made from ItemTemplate, one per item, ItemsPerRow to a row; -1 puts as many
    /// in a row as ParentWidth holds, 0 puts all in one row.
    /// </summary>
    public class ExtendedGrid : Grid
    {
        public static readonly BindableProperty ItemsSourceProperty = Create(nameof(ItemsSource), typeof(IEnumerable), null);
        public static readonly BindableProperty ItemTemplateProperty = Create(nameof(ItemTemplate), typeof(DataTemplate), null);
        public static readonly BindableProperty ItemsPerRowProperty = Create(nameof(ItemsPerRow), typeof(int), -1);
        public static readonly BindableProperty ParentWidthProperty = Create(nameof(ParentWidth), typeof(double), 0d);

        private static BindableProperty Create(string name, Type type, object defaultValue)
        {
            return BindableProperty.Create(name, type, typeof(ExtendedGrid), defaultValue,
                propertyChanged: (bindable, oldValue, newValue) => ((ExtendedGrid)bindable).Build());
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public int ItemsPerRow
        {
            get => (int)GetValue(ItemsPerRowProperty);
            set => SetValue(ItemsPerRowProperty, value);
        }

        public double ParentWidth
        {
            get => (double)GetValue(ParentWidthProperty);
            set => SetValue(ParentWidthProperty, value);
        }

        private void Build()
        {
            Children.Clear();
            // Until both the items and the template are set there is nothing to build, and the
            // grid stays empty.
            if (ItemsSource == null || ItemTemplate == null)
            {
                return;
            }

            var views = ItemsSource.Cast<object>().Select(item =>
            {
                // CreateContent must yield a View; a template rooted in anything else throws
                // InvalidCastException here.
                var view = (View)ItemTemplate.CreateContent();
                view.BindingContext = item;
                return view;
            }).ToList();

            // A value above 0 is used as given. Zero and other values start with every item in one
            // row, and -1 may replace that below.
            var perRow = ItemsPerRow > 0 ? ItemsPerRow : views.Count;
            if (ItemsPerRow == -1 && ParentWidth > 0 && views.Count > 0)
            {
                // Uses the first view's WidthRequest, or 220 when it is unset. With ParentWidth
                // 700 and ColumnSpacing 6, 700 / 226 gives 3 per row, and never fewer than 1.
                var itemWidth = views[0].WidthRequest > 0 ? views[0].WidthRequest : 220;
                perRow = Math.Max(1, (int)(ParentWidth / (itemWidth + ColumnSpacing)));
            }

            for (var i = 0; i < views.Count; i++)
            {
                // With 3 per row, item 4 lands in column 1, row 1. With no views perRow is 0, but
                // the loop never runs, so nothing divides by it.
                Children.Add(views[i], i % perRow, i / perRow);
            }
        }
    }

    /// <summary>
    /// A row of tags made from ItemTemplate.
    /// </summary>
    public class TagsLayout : ExtendedGrid
    {
        public TagsLayout()
        {
            // Set in the constructor, so XAML can still change ItemsPerRow afterwards.
            ItemsPerRow = 0;
        }
    }
}
