/*
 * Shows a full-screen page about bank details that binds to itself and has no navigation bar. The
 * Shell back button opens the flyout menu. Cancelling logs an analytics event, then returns to the
 * personal-information route. A tap opens an external login page in the system browser.
 */
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationsModalBanque : ContentPage {
        public InformationsModalBanque() {
            // XAML bindings on this page resolve against the page's own members.
            BindingContext = this;
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            Shell.SetBackButtonBehavior(this, new BackButtonBehavior {
                Command = new Command(() => {
                    Shell.Current.FlyoutIsPresented = true;
                })
            });
        }

        public async void Click_Back(object sender, EventArgs e) {
            Tools.AnalyticsHelper.trackEvent("melrono-mes-informations-personnelles", "clic", "melrono-bouton-annuler-modifier-mes-informations-bancaires | ecran-mes-informations-personnelles");
            // The leading "//" makes this an absolute Shell route, so the navigation stack is
            // replaced rather than pushed onto.
            await Shell.Current.GoToAsync("//informations_personnelles");
        }

        public async void Tap_RedirectMelrono(object sender, EventArgs e) {
            await Launcher.OpenAsync(new Uri("https://www.melrono.example/web/melrono/login"));
        }
    }
}
