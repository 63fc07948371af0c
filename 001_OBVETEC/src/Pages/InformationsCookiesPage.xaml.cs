/*
 * Shows a self-bound page with no navigation bar, sending the Shell back button to the flyout and
 * hardware back to home.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages 
{    
    public partial class InformationsCookiesPage : ContentPage
    {
        public InformationsCookiesPage()
        {
            // Context and Url are set before InitializeComponent so bindings read the address when
            // the markup loads.
            BindingContext = this;            
            Url = "https://www.mutuelle.example/informations-cookies";            
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior()
            {
                Command = new Command(() =>
                {
                    Shell.Current.FlyoutIsPresented = true;
                })
            });
        }
        protected override bool OnBackButtonPressed()
        {
            Shell.Current.GoToAsync("//accueil");
            // Returning true cancels default back handling, leaving only the home redirect.
            return true;
        }

        public string Url { get; set; }
    }
}
