namespace NORDALIO.Core.UI.Xaml.Views.PhoneViews.YogaForBeginnersViews
{
    /// <summary>
    /// The phone lists the benefits of yoga as the tablet does.
    /// </summary>
    public class BenefitsView : TabletViews.YogaForBeginnersViews.BenefitsView
    {
    }

    /// <summary>
    /// The phone introduces the styles of yoga as the tablet does.
    /// </summary>
    public class AboutAllStylesView : TabletViews.YogaForBeginnersViews.AboutAllStylesView
    {
    }
}
