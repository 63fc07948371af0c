/*
 * A header bar whose tap handlers each log an analytics click before acting: the logo goes to the
 * home route and the exit control calls the logout helper.
 */
using OBVETEC.Tools;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HeaderTitleView : Grid
    {
        public HeaderTitleView()
        {
            InitializeComponent();
        }

        async void Home_Tapped(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-navigation-header", "clic", "melrono-bouton-logo-melrono | navigation-header");
            // The leading "//" makes this an absolute Shell route, so home is reached from any
            // depth rather than pushed on top.
            await Shell.Current.GoToAsync("//accueil");
        }

        void Exit_Tapped(object sender, EventArgs e)
        {
            // The click is logged before the logout call runs.
            AnalyticsHelper.trackEvent("melrono-navigation-header", "clic", "melrono-bouton-deconnexion | navigation-header");
            UserHelper.LogOut();
        }
    }
}
