namespace NORDALIO.Core.UI.Xaml.Views.TabletViews.ClassListingViews
{
    /// <summary>
    /// The tablet lists classes as the phone does.
    /// </summary>
    public class AllClassesView : PhoneViews.ClassListingViews.AllClassesView
    {
    }
}
