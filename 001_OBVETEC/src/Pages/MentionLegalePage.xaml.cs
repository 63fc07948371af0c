/*
 * Displays the legal-notice page bound to its own Url, hides the navigation bar, and reroutes both
 * back buttons: Shell's opens the flyout, the hardware one goes to the home route.
 */
using Xamarin.Forms;

namespace OBVETEC.Pages
{
    public partial class MentionLegalePage : ContentPage
    {
        public MentionLegalePage()
        {
            BindingContext = this;
            // Url raises no change notification, so it is set before InitializeComponent creates
            // the bindings.
            Url = "https://www.insurer.example/mentions-legales";
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            Shell.SetBackButtonBehavior(this,
              new BackButtonBehavior
              {
                  Command = new Command(() =>
                  {
                      Shell.Current.FlyoutIsPresented = true;
                  })
              }
            );
        }

        public string Url { get; set; }

        protected override bool OnBackButtonPressed()
        {
            Shell.Current.GoToAsync("//accueil");
            // Returning true marks the press as handled, stopping the default page pop.
            return true;
        }
    }
}
