/*
 * Loads a web page whose address comes from the REST service, using the stored token, and shows it
 * full screen with the page bound to itself.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using OBVETEC.Services;
using OBVETEC.Tools;
using System.Net.Http.Headers;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ReseauSanteClairWebView : ContentPage
    {
        
        private string _urlSanteClair;
        public string UrlSanteClair
        {
            get => _urlSanteClair;
            set
            {
                _urlSanteClair = value;
                OnPropertyChanged("UrlSanteClair");
            }
        }

        public ReseauSanteClairWebView()
        {
            BindingContext = this;
            // Must run before webView.Source is set, which reads UrlSanteClair once; if the
            // service returns null or empty, the property stays null.
            LoadData();
            InitializeComponent();
            
            webView.Source = new UrlWebViewSource { Url = UrlSanteClair };


            NavigationPage.SetHasNavigationBar(this, false);
            // Replaces back navigation with opening the Shell flyout menu.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior { Command = new Command(() => { Shell.Current.FlyoutIsPresented = true; }) });
        }

        private void LoadData()
        {
            var res = DependencyService.Get<IAppMobileRestService>().GetUrlWebappSanteClair(UserHelper.tokenSanteClair);

            if (!string.IsNullOrEmpty(res))
            {
                UrlSanteClair = res;
            }
        }

        private async void Click_Back(object sender, EventArgs e)
        {
            // The absolute route replaces the navigation stack.
            await Shell.Current.GoToAsync("//professionnel_sante");

        }
    }
}
