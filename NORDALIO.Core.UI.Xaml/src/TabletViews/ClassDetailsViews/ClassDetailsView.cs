namespace NORDALIO.Core.UI.Xaml.Views.TabletViews.ClassDetailsViews
{
    /// <summary>
    /// The tablet shows a class's details as the phone does.
    /// </summary>
    public class ClassDetailsView : PhoneViews.ClassDetailsViews.ClassDetailsView
    {
    }
}
