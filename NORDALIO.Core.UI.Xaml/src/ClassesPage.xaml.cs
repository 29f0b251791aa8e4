/*
 * Loads the classes listing's XAML; its behaviour sits in ClassesPageViewModel, paired in App.
 */
namespace NORDALIO.Core.UI.Xaml.Views
{
    public partial class ClassesPage
    {
        public ClassesPage()
        {
            InitializeComponent();
        }
    }
}
