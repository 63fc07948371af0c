/*
 * Hides the navigation bar, tab bar and flyout for this Shell page, then offers two actions: going
 * to the login route, or fetching an address from the registered REST service and opening it in
 * the browser.
 */
using System;
using OBVETEC.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationsResetMdp : ContentPage
    {
        public InformationsResetMdp()
        {
            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);

            // Set before InitializeComponent so that bindings created while the XAML loads resolve
            // against this page's own members.
            BindingContext = this;
            InitializeComponent();

            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                Command = new Command(() => Shell.Current.FlyoutIsPresented = true)
            });
        }

        public async void Click_Back(Object sender, EventArgs e)
        {
            // Relative route navigation, so "login" must be a route registered with Shell.
            await Shell.Current.GoToAsync("login");
        }

        /// <summary>
        /// A failing service, or an empty or relative address that the Uri constructor refuses,
        /// is reported to the member.
        /// </summary>
        public async void Tap_RedirectMelrono(Object sender, EventArgs e)
        {
            // Handlers are async void and nothing awaits them, so this catch is the only place
            // their errors are seen.
            try
            {
                await Browser.OpenAsync(
                    new Uri(await DependencyService.Get<IAppMobileRestService>().consulterUrlResetMdp()));
            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.ErrorTitreMessageErreur, ex.Message, AppResources.OK);
            }
        }
    }
}
