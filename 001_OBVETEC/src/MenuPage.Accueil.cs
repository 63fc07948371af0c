using OBVETEC.Entites;
using OBVETEC.Entites.Decompte;
using OBVETEC.Entites.Exceptions;
using OBVETEC.Services;
using OBVETEC.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace OBVETEC
{
    /// <summary>
    /// Accueil : bandeaux d'information, derniers remboursements santé et accès rapides selon les
    /// droits du membre. La mise en page est construite par InitializeComponent (MenuPage.cs).
    /// </summary>
    public partial class MenuPage
    {
        #region Fields

        private const int NOMBRE_DERNIERS_REMBOURSEMENTS = 3;

        private List<SpinnerOE> spinnerItemsListe = new List<SpinnerOE>();

        #endregion

        #region Properties

        public List<SpinnerOE> spinnerItems
        {
            get { return spinnerItemsListe; }
        }

        public ObservableCollection<DecompteSante> ListViewItems { get; } = new ObservableCollection<DecompteSante>();

        public bool ListViewEmpty
        {
            get { return ListViewItems.Count == 0; }
        }

        public bool Accueil_BandeauInfos
        {
            get { return PermissionHelper.Accueil_BandeauInfos && spinnerItemsListe.Count > 0; }
        }

        public bool IsRemboursementSanteIndisponible
        {
            get { return IncidentHelper.Remboursement_Sante; }
        }

        public bool Remboursements
        {
            get { return PermissionHelper.Menu_Mesremboursements && !IncidentHelper.Remboursement_Sante; }
        }

        public bool Menu_Mesremboursements
        {
            get { return PermissionHelper.Menu_Mesremboursements; }
        }

        public bool Nousecrire_Webtransfert
        {
            get { return PermissionHelper.Nousecrire_Webtransfert; }
        }

        public bool Menu_Contrat_Avec_Carte_TP
        {
            get { return PermissionHelper.Menu_Contrat && PermissionHelper.Contrat_Sante_Cartetp; }
        }

        public bool Menu_Contrat_Sans_Carte_TP
        {
            get { return PermissionHelper.Menu_Contrat && !PermissionHelper.Contrat_Sante_Cartetp; }
        }

        public bool Menu_Trouverunpraticien
        {
            get { return PermissionHelper.Menu_Trouverunpraticien; }
        }

        public bool Accueil_InformationsPersonnelles
        {
            get { return PermissionHelper.Accueil_InformationsPersonnelles; }
        }

        public bool IsPermissionPreventionPlurielle
        {
            get { return PermissionHelper.Accueil_PreventionPlurielle; }
        }

        #endregion

        #region Constructors

        public MenuPage()
        {
            BindingContext = this;
            InitializeComponent();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Recharge bandeaux et remboursements à chaque affichage, le membre connecté seulement.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            if (UserHelper.loggedPersonne == null)
            {
                return;
            }
            IsBusy = true;
            try
            {
                IAppMobileRestService appMobile = DependencyService.Get<IAppMobileRestService>();
                spinnerItemsListe = await Task.Run(() => appMobile.listerContenuSpinner());

                List<DecompteSante> derniers = new List<DecompteSante>();
                if (Remboursements)
                {
                    derniers = await DependencyService.Get<IDecompteRestService>().RefreshDataDecomptesAsync(0, NOMBRE_DERNIERS_REMBOURSEMENTS) ?? derniers;
                }
                ListViewItems.Clear();
                foreach (DecompteSante decompte in derniers)
                {
                    ListViewItems.Add(decompte);
                }
            }
            catch (TimeoutApplicationException)
            {
                UserHelper.LogOut();
                return;
            }
            finally
            {
                IsBusy = false;
            }
            OnPropertyChanged(nameof(spinnerItems));
            foreach (string propriete in new[] { nameof(ListViewEmpty), nameof(Accueil_BandeauInfos), nameof(IsRemboursementSanteIndisponible),
                nameof(Remboursements), nameof(Menu_Mesremboursements), nameof(Nousecrire_Webtransfert), nameof(Menu_Contrat_Avec_Carte_TP),
                nameof(Menu_Contrat_Sans_Carte_TP), nameof(Menu_Trouverunpraticien), nameof(Accueil_InformationsPersonnelles), nameof(IsPermissionPreventionPlurielle) })
            {
                OnPropertyChanged(propriete);
            }
        }

        public void Swipe_Left(object sender, EventArgs e)
        {
            if (spinnerItemsListe.Count > 0)
            {
                carouselView.Position = (carouselView.Position + spinnerItemsListe.Count - 1) % spinnerItemsListe.Count;
            }
        }

        public void Swipe_Right(object sender, EventArgs e)
        {
            if (spinnerItemsListe.Count > 0)
            {
                carouselView.Position = (carouselView.Position + 1) % spinnerItemsListe.Count;
            }
        }

        public async void Click_DetailRemboursement(object sender, ItemTappedEventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-accueil", "clic", "melrono-derniers-remboursements | accueil");
            await Shell.Current.GoToAsync($"remboursement_detail?getNumeroLigneRemboursement={e.ItemIndex}");
        }

        public async void Click_Remboursements(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-accueil", "clic", "melrono-voir-plus | accueil");
            await Shell.Current.GoToAsync("//remboursement");
        }

        public async void Click_Messagerie(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-accueil", "clic", "melrono-bouton-mes-demarches | accueil");
            await Shell.Current.GoToAsync("//suivi_demandes");
        }

        /// <summary>
        /// « Ma carte » ouvre la carte de tiers payant ; sans ce droit, le bouton « Mon contrat »
        /// ouvre le contrat.
        /// </summary>
        public async void Click_CarteTiersPayant(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-accueil", "clic", "melrono-bouton-carte-contrat | accueil");
            await Shell.Current.GoToAsync(Menu_Contrat_Avec_Carte_TP ? "carte_tp" : "//contrat");
        }

        public async void Click_ProfessionnelSante(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-accueil", "clic", "melrono-bouton-trouver-un-praticien | accueil");
            await Shell.Current.GoToAsync("//professionnel_sante");
        }

        public async void Click_InfomationsPersonnelles(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-accueil", "clic", "melrono-bouton-mes-informations-personnelles | accueil");
            await Shell.Current.GoToAsync("//informations_personnelles");
        }

        public async void Click_PreventionPlurielle(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-accueil", "clic", "melrono-bouton-prevention-plurielle | accueil");
            await Shell.Current.GoToAsync("//prevention_plurielle");
        }

        #endregion
    }
}
