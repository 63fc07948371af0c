/*
 * Shows a fixed personal-data web address bound from the page itself, and sends both back paths
 * elsewhere: the Shell back button opens the flyout and the device back button goes home.
 */
using OBVETEC.Tools;
using Xamarin.Forms;

namespace OBVETEC.Pages
{
    public partial class DonneesPersonnellesPage : ContentPage
    {
        public DonneesPersonnellesPage()
        {
            BindingContext = this;
            // Url is a plain property that raises no change notice, so it is set before
            // InitializeComponent, when the XAML bindings first read it.
            Url = "https://www.insurer.example/donnees-personnelles";

            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // Replaces the Shell back arrow's default pop with opening the flyout menu.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                Command = new Command(() =>
                {
                    Shell.Current.FlyoutIsPresented = true;
                })
            });
        }

        public string Url { get; set; }

        protected override bool OnBackButtonPressed()
        {
            Shell.Current.GoToAsync("//accueil");
            // Returning true cancels the default back handling after navigation starts.
            return true;
        }
    }
}
