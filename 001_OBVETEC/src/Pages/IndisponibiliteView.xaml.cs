/*
 * Code-behind for a view whose whole layout comes from its XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class IndisponibiliteView : ContentView
    {
        public IndisponibiliteView()
        {
            InitializeComponent();            
        }
    }
}
