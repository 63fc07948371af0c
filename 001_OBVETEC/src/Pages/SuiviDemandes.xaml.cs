using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Timers;
using OBVETEC.Entites.Suivi;
using OBVETEC.Resx;
using OBVETEC.Services;
using OBVETEC.Tools;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    public partial class SuiviDemandes : ContentPage
    {
        int lastElementNumber;

        public SuiviDemandes()
        {
            BindingContext = this;
            Title = "";
            ListViewItems = new ObservableCollection<DemandeIcones>();
            IsLoaded = false;

            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                Command = new Command(() =>
                {
                    // Back opens the flyout menu instead of popping the page.
                    Shell.Current.FlyoutIsPresented = true;
                })
            });

            MessagingCenter.Subscribe<object, string>(
                this,
                "OnSuiviDisplayed",
                (sender, parameter) =>
                {
                    this.loadData();

                });
        }

        /*
         * Evenements 
         */
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Without a logged-in member there is no contract number to query, so the page logs
            // out before loading.
            if (UserHelper.loggedPersonne == null)
            {
                UserHelper.LogOut();
                return;
            }

            // The permission flags are read fresh from PermissionHelper, so they are raised again
            // each time the page shows.
            OnPropertyChanged(nameof(Nousecrire_Webtransfert));
            OnPropertyChanged(nameof(Nousecrire_Demande));
            OnPropertyChanged(nameof(IsNousEcrireDisponible));
            OnPropertyChanged(nameof(IsNousEcrireDemandeEtWTDisponible));
            this.loadData();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // The rows are emptied when the page is left and rebuilt when it appears again.
            if (ListViewItems != null && ListViewItems.Count > 0)
            {
                ListViewItems.Clear();
                OnPropertyChanged(nameof(ListViewItems));
            }
        }

        /// <summary>
        /// Reloads the member's requests and rebuilds the list; runs on every OnAppearing and on
        /// each "OnSuiviDisplayed" message, so two loads can overlap.
        /// </summary>
        private async void loadData()
        {
            IsBusy = true;
            ResourceManager rm = new ResourceManager("OBVETEC.AppResources", typeof(TranslateExtension).GetTypeInfo().Assembly);
            CultureInfo ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();

            try
            {
                var listDemandes = await DependencyService.Get<ISuiviDemandesRestService>().GetDemandesByNumAdherent(UserHelper.Contrat.numAdherent);
                // Cleared only after the fetch succeeds, so a failed call leaves the previous rows
                // in place.
                this.ListViewItems.Clear();

                // Sorted before the dates are reformatted, so the order follows the raw
                // dateOuverture values and not the display text.
                foreach (Demande demande in listDemandes.OrderByDescending(o => o.dateOuverture).ToList())
                {
                    demande.dateOuverture = DateHelper.getDateFormat(demande.dateOuverture);
                    demande.dateFermeture = DateHelper.getDateFormat(demande.dateFermeture);
                    DemandeIcones demandeIcone = new DemandeIcones();
                    demandeIcone.demande = demande;

                    // A status other than the three listed leaves all three flags false, so no
                    // status indicator is set for that row.
                    switch (demande.statut)
                    {
                        case StatutDemande.EN_ATTENTE:
                            demandeIcone.isEnAttente = true;
                            break;
                        case StatutDemande.EN_COURS:
                            demandeIcone.isEnCours = true;
                            break;
                        case StatutDemande.TERMINE:
                            demandeIcone.isTermine = true;
                            break;
                    }

                    ListViewItems.Add(demandeIcone);
                }

                // Adds up across loads and is never reset, so after two loads of 5 requests it
                // holds 10.
                lastElementNumber += listDemandes.Count;

                OnPropertyChanged(nameof(ListViewEmpty));
            }
            catch (Entites.Exceptions.TimeoutApplicationException)
            {
                UserHelper.LogOut();
                return;
            }
            catch (Exception ex)
            {
                await DisplayAlert(AppResources.ErrorTitreMessageErreur, ex.Message, AppResources.OK);
            }
            finally
            {
                // Set even after an error, so the page treats a failed load as finished loading.
                IsLoaded = true;
                OnPropertyChanged(nameof(IsLoaded));

                OnPropertyChanged(nameof(ListViewItems));
                IsBusy = false;
            }
        }

        /*
         * Binding
         */
        public ObservableCollection<DemandeIcones> ListViewItems { get; set; }

        /// <summary>
        /// Raised by loadData only after a successful load; clearing the list on disappearing does
        /// not notify this property.
        /// </summary>
        public bool ListViewEmpty { get { return ListViewItems.Count == 0; } }


        public bool IsLoaded { get; set; }

        public bool Nousecrire_Webtransfert { get { return PermissionHelper.Nousecrire_Webtransfert; } }
        public bool Nousecrire_Demande { get { return PermissionHelper.Header_NousEcrire; } }

        public bool IsNousEcrireDisponible { get { return PermissionHelper.Header_NousEcrire || PermissionHelper.Nousecrire_Webtransfert; } }
        public bool IsNousEcrireDemandeEtWTDisponible { get { return this.Nousecrire_Demande && this.Nousecrire_Webtransfert; } }

        /*
         * Methodes
         */
        void OnBindingContextChangedDemande(object sender, EventArgs e)
        {
            base.OnBindingContextChanged();
            if (BindingContext == null)
            {
                return;
            }

            var viewCell = (ViewCell)sender;
            var demande = viewCell.BindingContext as DemandeIcones;
           
            if (demande != null)
            {
                string colorHex = "";
                // Colour follows the position in ListViewItems, so rows alternate by display
                // order: index 0 and 2 take #E3E3E3, index 1 takes #EEEEEE.
                var index = ListViewItems.IndexOf(demande);

                if (index % 2 == 0)
                {
                    colorHex = "#E3E3E3";
                }else
                {
                    colorHex = "#EEEEEE";
                }

                viewCell.View.BackgroundColor = Color.FromHex(colorHex);
            }
        }

        /// Boutons
        public async void Click_Back(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("//accueil");
        }

        public async void OnTapButtonTransmettreJustificatif(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-mes-demandes", "clic", "melrono-bouton-transmettre-un-justificatif | ecran-mes-demandes");
            await Shell.Current.GoToAsync("transmettre_document");
        }

        public async void OnTapButtonEffectuerUneDemande(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-mes-demandes", "clic", "melrono-bouton-effectuer-une-demande | ecran-mes-demandes");
            await Shell.Current.GoToAsync("//nous_ecrire");
        }

        protected override bool OnBackButtonPressed()
        {
            // The hardware back key goes to the home route; returning true stops the default back
            // navigation.
            Shell.Current.GoToAsync("//accueil");
            return true;
        }
    }
}
