/*
 * Footer navigation bar, built as a Grid that binds to itself. Each tab has a selected flag and a
 * computed opposite, and both are ANDed with a permission read from PermissionHelper, so a tab the
 * user lacks permission for reports false for both and stays hidden whichever way the XAML binds
 * it. Setting a selected flag raises change notifications for both members of the pair. Each click
 * handler logs an analytics event and then navigates to an absolute Shell route.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using OBVETEC.Tools;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BarPage : Grid
    {
        private bool isRemboursement = false;
        public bool IsRemboursement
        {
            // The permission gates the stored flag: if Menu_Mesremboursements is false, this
            // returns false even when isRemboursement is true.
            get { return Menu_Mesremboursements && isRemboursement; }
            set
            {
                isRemboursement = value;
                // IsNotRemboursement has no setter and is computed, so its name must be raised
                // here too, or bindings to it would keep a stale value.
                OnPropertyChanged("IsRemboursement");
                OnPropertyChanged("IsNotRemboursement");
            }
        }
        public bool IsNotRemboursement
        {
            // This reads the gated IsRemboursement. With permission true and the flag false it
            // returns true; with permission false, both members of the pair return false.
            get { return Menu_Mesremboursements && !IsRemboursement; }
        }

        private bool isMessagerie = false;
        public bool IsMessagerie
        {
            get { return Nousecrire_Webtransfert && isMessagerie; }
            set
            {
                isMessagerie = value;
                OnPropertyChanged("IsMessagerie");
                OnPropertyChanged("IsNotMessagerie");
            }
        }
        public bool IsNotMessagerie
        {
            get { return Nousecrire_Webtransfert && !IsMessagerie; }
        }

        private bool isContrat = false;
        public bool IsContrat
        {
            get { return Menu_Contrat && isContrat; }
            set
            {
                isContrat = value;
                OnPropertyChanged("IsContrat");
                OnPropertyChanged("IsNotContrat");
            }
        }
        public bool IsNotContrat
        {
            get { return Menu_Contrat && !IsContrat; }
        }
        private bool isProfessionnelSante = false;
        public bool IsProfessionnelSante
        {
            get { return Menu_Trouverunpraticien && isProfessionnelSante; }
            set
            {
                isProfessionnelSante = value;
                OnPropertyChanged("IsProfessionnelSante");
                OnPropertyChanged("IsNotProfessionnelSante");
            }
        }
        public bool IsNotProfessionnelSante
        {
            get { return Menu_Trouverunpraticien && !IsProfessionnelSante; }
        }

        private bool isInformationsPersonnelles = false;
        public bool IsInformationsPersonnelles
        {
            get { return Accueil_InformationsPersonnelles && isInformationsPersonnelles; }
            set
            {
                isInformationsPersonnelles = value;
                OnPropertyChanged("IsInformationsPersonnelles");
                OnPropertyChanged("IsNotInformationsPersonnelles");
            }
        }
        public bool IsNotInformationsPersonnelles
        {
            get { return Accueil_InformationsPersonnelles && !IsInformationsPersonnelles; }
        }

        /// <summary>
        /// Permission properties are read each time a binding evaluates them. No notification is
        /// raised for them, so they are only re-read when a paired flag setter fires.
        /// </summary>
        public bool Accueil_InformationsPersonnelles
        {
            get { return PermissionHelper.Accueil_InformationsPersonnelles; }
        }
        public bool Menu_Contrat
        {
            get { return PermissionHelper.Menu_Contrat; }
        }
        public bool Menu_Mesremboursements
        {
            get { return PermissionHelper.Menu_Mesremboursements; }
        }
        public bool Nousecrire_Webtransfert
        {
            get { return PermissionHelper.Nousecrire_Webtransfert; }
        }
        public bool Menu_Trouverunpraticien
        {
            get { return PermissionHelper.Menu_Trouverunpraticien; }
        }

        public BarPage()
        {
            // Setting the page itself as context before InitializeComponent makes the XAML
            // bindings resolve against these properties.
            BindingContext = this;
            InitializeComponent();

            //set booleans for page selected
            IsRemboursement = false;
            // These assignments, with IsRemboursement just above, raise notifications for every
            // pair, so all bindings re-evaluate against the current permissions with no tab
            // selected.
            IsMessagerie = false;
            IsContrat = false;
            IsProfessionnelSante = false;
            IsInformationsPersonnelles = false;
        }


        /// <summary>
        /// async void is the event-handler form. The analytics event is sent before navigation
        /// starts, and the "//" prefix makes this an absolute Shell route rather than a push onto
        /// the current stack.
        /// </summary>
        public async void Click_Remboursements(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-navigation-footer", "clic", "melrono-bouton-remboursements | navigation-footer");
            await Shell.Current.GoToAsync("//remboursement");
        }
        public async void Click_Messagerie(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-navigation-footer", "clic", "melrono-bouton-mes-demarches | navigation-footer");
            // The tab is tracked as mes-demarches but routes to suivi_demandes, which the XAML
            // binds to the Messagerie pair.
            await Shell.Current.GoToAsync("//suivi_demandes");
        }
        public async void Click_Contrat(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-navigation-footer", "clic", "melrono-bouton-mon-contrat | navigation-footer");
            await Shell.Current.GoToAsync("//contrat");
        }
        public async void Click_InformationsPersonnelles(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-navigation-footer", "clic", "melrono-bouton-mes-informations-personnelles | navigation-footer");
            await Shell.Current.GoToAsync("//informations_personnelles");
        }
        public async void Click_ProfessionnelSante(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-navigation-footer", "clic", "melrono-bouton-trouver-un-praticien | navigation-footer");
            // Same pattern as the other handlers: log the click, then go to the
            // professionnel_sante route.
            await Shell.Current.GoToAsync("//professionnel_sante");
        }
    }
}
