namespace NORDALIO.Core.UI.Xaml.Views.TabletViews
{
    /// <summary>
    /// The tablet offers joining as the phone does.
    /// </summary>
    public class JoinNowView : PhoneViews.JoinNowView
    {
    }
}
