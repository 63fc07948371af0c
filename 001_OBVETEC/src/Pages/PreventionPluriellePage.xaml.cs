using System;
using OBVETEC.Tools;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using OBVETEC.Services;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PreventionPluriellePage : ContentPage
    {
        string urlPreventionPlurielle;
        public PreventionPluriellePage()
        {
            // The page is its own binding context so the XAML activity indicator can bind to the
            // page's IsBusy.
            this.BindingContext = this;
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // The Shell back button opens the flyout menu instead of popping the page; the in-page
            // arrow calls Click_Back to return home.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                Command =  new Command(() => { Shell.Current.FlyoutIsPresented = true; })
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Checked on every appearance, not only at construction, since the page can be shown
            // again after the session ends.
            if (UserHelper.loggedPersonne == null)
            {
                UserHelper.LogOut();
                return;
            }
            // Fetched on each appearance, for the member signed in now.
            getUrlPreventionPlurielle();
        }

        /// <summary>
        /// Fire-and-forget from OnAppearing: any exception thrown by the service is not
        /// observed by the caller.
        /// </summary>
        async void getUrlPreventionPlurielle()
        {
            urlPreventionPlurielle = await DependencyService.Get<IContratRestService>().GetUrlPreventionPlurielle();
        }

        /// <summary>
        /// Programme à exécuter lors d'un click sur le button 'BtConsulterSite' ou sur le logo.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void OnTapConsulterSite(object sender, EventArgs e)
        {
            // The address arrives asynchronously from OnAppearing, so a tap before the service
            // answers finds it null and does nothing rather than throwing.
            if (string.IsNullOrEmpty(urlPreventionPlurielle))
                return;
            await Launcher.OpenAsync(new Uri(urlPreventionPlurielle));            
        }
        /// <summary>
        /// Programme à exécuter lors d'un click sur le fleche de retour '&lt;'.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public async void Click_Back(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("//accueil");            
        }
    }
}
