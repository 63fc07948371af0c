/*
 * Shows the signed-in member's contract: the people it covers, the health and provident guarantees
 * of the chosen person, and the insurer's contact details. OnAppearing starts LoadDataAsync. That
 * method builds the list of people from UserHelper.Contrats, fetching each one through
 * IPersonneRestService. It then selects the first person, fills GarantiesSante and
 * GarantiesPrevoyance for them, draws them into GridGaranties and requests the insurer contact.
 * The page is its own BindingContext, and other state is read from static helpers such as
 * UserHelper and PermissionHelper. A TimeoutApplicationException from a request logs the user out.
 */
using OBVETEC.Control;
using OBVETEC.Entites;
using OBVETEC.Entites.Contrat;
using OBVETEC.Entites.Exceptions;
using OBVETEC.Entites.Personne;
using OBVETEC.Services;
using OBVETEC.Services.ViewServices;
using OBVETEC.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContratPage : ContentPage
    {
        /// <summary>
        /// Backing field for ModeSante; the tab handlers and the picker handler always set
        /// ModeSante and ModePrevoyance as a pair, one true and the other false.
        /// </summary>
        private bool _modeSante;
        private bool _modePrevoyance;
        /// <summary>
        /// Set by AfficherGaranties, so it describes whichever list was drawn last, not a
        /// particular tab.
        /// </summary>
        private bool garantiesVide;

        private Personne selectedAyantDroit;
        private ObservableCollection<Personne> beneficiaires;
        /// <summary>
        /// Written only through HeightBeneficiaires, which the Beneficiaires setter derives from
        /// the list size.
        /// </summary>
        public int heightBeneficiaires;

        private ObservableCollection<string> adresseMutuelle;
        /// <summary>
        /// Derived from the number of address lines in the AdresseMutuelle setter.
        /// </summary>
        public int heightAdresseMutuelle;

        private ObservableCollection<string> telephoneMutuelle;
        public int heightTelephoneMutuelle;

        private string numeroAppelMutuelle;
        /// <summary>
        /// The lists behind GarantiesPrevoyance and GarantiesSante are cleared and refilled in
        /// place later, so their setters run only once, in the constructor.
        /// </summary>
        private List<GarantieView> garantiesPrevoyance;
        private List<GarantieView> garantiesSante;

        public bool ModeSante
        {
            get
            { return _modeSante; }
            set
            {
                _modeSante = value;
                OnPropertyChanged("ModeSante");
            }
        }

        public bool ModePrevoyance
        {
            get
            { return _modePrevoyance; }
            set
            {
                _modePrevoyance = value;
                OnPropertyChanged("ModePrevoyance");
            }
        }

        public bool GarantiesVide
        {
            get
            {
                return garantiesVide;
            }
            set
            {
                garantiesVide = value;
                OnPropertyChanged("GarantiesVide");
            }
        }

        public Personne SelectedAyantDroit
        {
            get
            {
                return selectedAyantDroit;
            }
            set
            {
                selectedAyantDroit = value;
                OnPropertyChanged("SelectedAyantDroit");
            }
        }

        /// <summary>
        /// These permission getters read PermissionHelper on every call and have no backing field.
        /// </summary>
        public bool Contrat_Sante_Benef { get { return PermissionHelper.Contrat_Sante_Benef; } }

        public bool Contrat_Sante_Cartetp { get { return PermissionHelper.Contrat_Sante_Cartetp; } }

        public bool Contrat_Sante_Offre_Henner { get { return PermissionHelper.Contrat_Sante_Offre_Henner; } }

        public bool Nousecrire_Demande { get { return PermissionHelper.Header_NousEcrire; } }

        public ObservableCollection<Personne> Beneficiaires
        {
            get
            {
                return beneficiaires;
            }
            set
            {
                beneficiaires = value;
                // Fifty units per person plus twenty, so three people give 3 * 50 + 20 = 170 and
                // an empty list gives 20.
                HeightBeneficiaires = beneficiaires.Count * 50 + 20;
                OnPropertyChanged("Beneficiaires");
                // BeneficiairesEmpty has no setter, so its change is announced here together with
                // the list.
                OnPropertyChanged("BeneficiairesEmpty");
            }
        }

        public int HeightBeneficiaires
        {
            get { return heightBeneficiaires; }
            set
            {
                heightBeneficiaires = value;
                OnPropertyChanged("HeightBeneficiaires");
            }
        }

        public bool BeneficiairesEmpty
        {
            // No null test here; the constructor assigns an empty collection before any binding
            // can read it.
            get { return beneficiaires.Count == 0; }
        }

        public ObservableCollection<string> AdresseMutuelle
        {
            get
            {
                return adresseMutuelle;
            }
            set
            {
                adresseMutuelle = value;
                // Twenty units per line, so an address split into four lines gives 80 and an empty
                // one gives 0.
                HeightAdresseMutuelle = adresseMutuelle.Count * 20;
                OnPropertyChanged("AdresseMutuelle");
                // AdresseMutuelleEmpty has no setter, so its change is announced here together
                // with the list.
                OnPropertyChanged("AdresseMutuelleEmpty");
            }
        }

        public int HeightAdresseMutuelle
        {
            get { return heightAdresseMutuelle; }
            set
            {
                heightAdresseMutuelle = value;
                OnPropertyChanged("HeightAdresseMutuelle");
            }
        }

        public bool AdresseMutuelleEmpty
        {
            get { return adresseMutuelle == null || adresseMutuelle.Count == 0; }
        }

        public ObservableCollection<string> TelephoneMutuelle
        {
            get
            {
                return telephoneMutuelle;
            }
            set
            {
                telephoneMutuelle = value;
                // Same rule as the address: twenty units per number, so two numbers give 40.
                HeightTelephoneMutuelle = telephoneMutuelle.Count * 20;
                OnPropertyChanged("TelephoneMutuelle");
                OnPropertyChanged("TelephoneMutuelleEmpty");
            }
        }

        public int HeightTelephoneMutuelle
        {
            get { return heightTelephoneMutuelle; }
            set
            {
                heightTelephoneMutuelle = value;
                OnPropertyChanged("HeightTelephoneMutuelle");
            }
        }

        public bool TelephoneMutuelleEmpty
        {
            get { return telephoneMutuelle == null || telephoneMutuelle.Count == 0; }
        }

        public string NumeroAppelMutuelle
        {
            get
            {
                return numeroAppelMutuelle;
            }
            set
            {
                numeroAppelMutuelle = value;
                OnPropertyChanged("NumeroAppelMutuelle");
            }
        }
        public List<GarantieView> GarantiesPrevoyance
        {
            get
            {
                return garantiesPrevoyance;
            }
            set
            {
                garantiesPrevoyance = value;
                OnPropertyChanged("GarantiesPrevoyance");
                OnPropertyChanged("GarantiesPrevoyanceEmpty");
            }
        }

        public bool GarantiesPrevoyanceEmpty
        {
            // Read only through bindings; its change is announced by the GarantiesPrevoyance
            // setter.
            get { return garantiesPrevoyance == null || garantiesPrevoyance.Count == 0 ; }
        }

        public List<GarantieView> GarantiesSante
        {
            get
            {
                return garantiesSante;
            }
            set
            {
                garantiesSante = value;
                OnPropertyChanged("GarantiesSante");
                OnPropertyChanged("GarantiesSanteEmpty");
            }
        }

        public bool GarantiesSanteEmpty
        {
            get { return garantiesSante == null || garantiesSante.Count == 0; }
        }

        public ContratPage()
        {
            // The collections are assigned before the BindingContext and InitializeComponent, so
            // the first bindings and the Beneficiaires setter, which reads Count, never see null.
            Beneficiaires = new ObservableCollection<Personne>();
            GarantiesPrevoyance = new List<GarantieView>();
            GarantiesSante = new List<GarantieView>();
            // The page binds to its own properties, which is why every setter raises
            // OnPropertyChanged.
            BindingContext = this;
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            // The Shell back button opens the flyout menu instead of going to the previous page.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                Command = new Command(() => {
                    Shell.Current.FlyoutIsPresented = true;
                })
            });
        }
        public bool IsContratIndisponible
        {
            get
            {
                // Read once per binding evaluation; it has no change notification of its own.
                return IncidentHelper.Contrat;
            }
        }

        public bool showContactUtiles
        {
            get
            {
                // A suspended user gets no useful contacts block; the attestation and card
                // handlers also check this flag.
                return !UserHelper.isSuspendu;
            }
        }

        public bool showCarteTP
        {
            get
            {
                // The card button needs only a current contract in UserHelper; its content is not
                // checked.
                if (UserHelper.Contrat == null)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Tab handler: marks the health tab active and redraws the grid from the list that is
        /// already filled, with no new request.
        /// </summary>
        public void ActiverModeSante(object sender, EventArgs e)
        {
            ModeSante = true;
            ModePrevoyance = false;
            AfficherGaranties(GarantiesSante);
        }

        public void ActiverModePrevoyance(object sender, EventArgs e)
        {
            // Same as ActiverModeSante for the provident list.
            ModePrevoyance = true;
            ModeSante = false;
            AfficherGaranties(GarantiesPrevoyance);
        }

        public void forceRefresh()
        {
            // These three getters read static helper state and have no setters, so nothing else
            // tells the bindings they may have changed; the notifications are raised by hand here.
            OnPropertyChanged("showContactUtiles");
            OnPropertyChanged("showCarteTP");
            OnPropertyChanged("Contrat_Sante_Cartetp");
        }

        /// <summary>
        /// async void: OnAppearing cannot await it, so the page draws the lists before they are
        /// filled and this method redraws them at the end.
        /// </summary>
        public async void LoadDataAsync()
        {
            IsBusy = true;
            forceRefresh();

            // Awaited first, because a person must exist before one can be selected and their
            // guarantees listed.
            Dictionary<string, List<Personne>> PersonnesParTypeLienFamilial = await GetPersonneParLienFamilial();
            // An empty dictionary means a timeout ended the session: there is nothing to show.
            if (PersonnesParTypeLienFamilial.Count == 0)
            {
                // IsBusy was already cleared by GetPersonneParLienFamilial on timeout.
                return;
            }
            ObservableCollection<Personne> listePersonne = GetObservableCollectionPersonne(PersonnesParTypeLienFamilial);

            Beneficiaires = listePersonne;
            if (Beneficiaires.Count != 0)
            {
                // The first entry comes from the MEMBRE_PARTICIPANT group, which holds the
                // logged-in member when loggedPersonne was set.
                SelectedAyantDroit = Beneficiaires[0];
            }

            // Uses SelectedAyantDroit.bpu, so it runs only after the selection above.
            AlimenterListGarantiesBeneficiaireSelectionne();
            // The lists were refilled in place, so the health tab chosen in OnAppearing is shown
            // again.
            AfficherGaranties(GarantiesSante);
            // Not awaited, so IsBusy is cleared on the next line while the contact request may
            // still be running.
            GetContactMutuelle();
            IsBusy = false;
        }

        /// <summary>
        /// Joins the five groups in a fixed order: participant, spouse, ascendants, children, then
        /// other entitled people. Within each group people are ordered by the date
        /// DateHelper.createDateTime builds from dateNaissance, earliest first. All five keys must
        /// be present, as GetPersonneParLienFamilial always adds them unless it returned the empty
        /// dictionary.
        /// </summary>
        private ObservableCollection<Personne> GetObservableCollectionPersonne(Dictionary<string, List<Personne>> PersonnesParTypeLienFamilial)
        {
            //Tri dans l'ordre souhaité des bénéficiaires
            ObservableCollection<Personne> observableCollectionPersonne = new ObservableCollection<Personne>();
            foreach (Personne personne in PersonnesParTypeLienFamilial["MEMBRE_PARTICIPANT"].OrderBy(o => DateHelper.createDateTime(o.dateNaissance)).ToList())
            {
                observableCollectionPersonne.Add(personne);
            }
            foreach (Personne personne in PersonnesParTypeLienFamilial["CONJOINT"].OrderBy(o => DateHelper.createDateTime(o.dateNaissance)).ToList())
            {
                observableCollectionPersonne.Add(personne);
            }
            foreach (Personne personne in PersonnesParTypeLienFamilial["ASCENDANT"].OrderBy(o => DateHelper.createDateTime(o.dateNaissance)).ToList())
            {
                observableCollectionPersonne.Add(personne);
            }
            foreach (Personne personne in PersonnesParTypeLienFamilial["ENFANT"].OrderBy(o => DateHelper.createDateTime(o.dateNaissance)).ToList())
            {
                observableCollectionPersonne.Add(personne);
            }
            foreach (Personne personne in PersonnesParTypeLienFamilial["AUTRE_AYANT_DROIT"].OrderBy(o => DateHelper.createDateTime(o.dateNaissance)).ToList())
            {
                observableCollectionPersonne.Add(personne);
            }

            return observableCollectionPersonne;
        }


        /// <summary>
        /// Walks every contract, guarantee and beneficiary and puts each currently valid person
        /// under their lienFamilial key, fetching each person once by bpu. Missing data is skipped
        /// and reported to analytics with a short code, so the result can be partial. A timeout
        /// logs out and returns an empty dictionary, which LoadDataAsync treats as the signal to
        /// stop.
        /// </summary>
        private async Task<Dictionary<String, List<Personne>>> GetPersonneParLienFamilial()
        {
            //Sépare les personnes du contrat par type de lien familial
            Dictionary<string, List<Personne>> PersonnesParTypeLienFamilial = new Dictionary<string, List<Personne>>();

            // The outer catch keeps a NullReferenceException anywhere in the loops from crashing
            // the page; whatever was gathered before it is still returned.
            try // On trace un max d'info pour obtenir plus d'infos sur un crash actuel
            {
                // Holds the bpu of every person already added; a person found under several
                // guarantees is fetched only once.
                List<string> bpuTraitees = new List<string>();

                // All five keys are created up front, so GetObservableCollectionPersonne can index
                // them without checks.
                PersonnesParTypeLienFamilial.Add("MEMBRE_PARTICIPANT", new List<Personne>());
                PersonnesParTypeLienFamilial.Add("CONJOINT", new List<Personne>());
                PersonnesParTypeLienFamilial.Add("ASCENDANT", new List<Personne>());
                PersonnesParTypeLienFamilial.Add("ENFANT", new List<Personne>());
                PersonnesParTypeLienFamilial.Add("AUTRE_AYANT_DROIT", new List<Personne>());
                try
                {
                    // The logged-in member is always listed as participant, without a request and
                    // without the date checks applied to the others.
                    PersonnesParTypeLienFamilial["MEMBRE_PARTICIPANT"].Add(UserHelper.loggedPersonne);
                }
                catch (NullReferenceException e)
                {
                    AnalyticsHelper.TrackEventAppCenter("CP1 - " + e.Message, new Dictionary<string, string> { { "NumAdherent", UserHelper.NumAdherent } });
                }
                try
                {
                    // Recording the member's bpu keeps them from being fetched again when they
                    // appear as a beneficiary.
                    bpuTraitees.Add(UserHelper.loggedPersonne.bpu);
                }
                catch (NullReferenceException e)
                {
                    AnalyticsHelper.TrackEventAppCenter("CP2 - " + e.Message, new Dictionary<string, string> { { "NumAdherent", UserHelper.NumAdherent } });
                }
                if (UserHelper.Contrats == null)
                {
                    AnalyticsHelper.TrackEventAppCenter("CP3 - UserHelper.Contrats null", new Dictionary<string, string> { { "NumAdherent", UserHelper.NumAdherent } });
                    // The five empty groups are returned, not an empty dictionary, so
                    // LoadDataAsync goes on with an empty list instead of stopping.
                    return PersonnesParTypeLienFamilial;
                }
                foreach (Contrat contratOE in UserHelper.Contrats)
                {
                    if (contratOE.garanties == null)
                    {
                        AnalyticsHelper.TrackEventAppCenter("CP4 - Garanties null", new Dictionary<string, string> { { "NumAdherent", UserHelper.NumAdherent } });
                        continue;
                    }

                    foreach (Garantie garantieOE in contratOE.garanties)
                    {
                        if (garantieOE.beneficiaires == null)
                        {
                            AnalyticsHelper.TrackEventAppCenter("CP5 - Beneficiaires null", new Dictionary<string, string> { { "NumAdherent", UserHelper.NumAdherent }, { "Garantie", garantieOE.libelleCourt } });
                            continue;
                        }

                        // Looked up per guarantee; only needed inside the beneficiary loop.
                        IPersonneRestService servicePersonne = DependencyService.Get<IPersonneRestService>();

                        foreach (Beneficiaire beneficiaireOE in garantieOE.beneficiaires)
                        {
                            if (beneficiaireOE == null)
                            {
                                AnalyticsHelper.TrackEventAppCenter("CP6 - Beneficiaire null", new Dictionary<string, string> { { "NumAdherent", UserHelper.NumAdherent }, { "Garantie", garantieOE.libelleCourt } });
                                continue;
                            }
                            if (beneficiaireOE.bpuPersonne == null)
                            {
                                AnalyticsHelper.TrackEventAppCenter("CP7 - BPU Beneficiaire null", new Dictionary<string, string> { { "NumAdherent", UserHelper.NumAdherent }, { "Garantie", garantieOE.libelleCourt } });
                                continue;
                            }
                            if (beneficiaireOE.lienFamilial == null)
                            {
                                AnalyticsHelper.TrackEventAppCenter("CP8 - Lien familial Beneficiaire null", new Dictionary<string, string> { { "NumAdherent", UserHelper.NumAdherent }, { "Garantie", garantieOE.libelleCourt }, { "Bene", beneficiaireOE.bpuPersonne } });
                                continue;
                            }

                            // The bpu is only recorded after a successful add, so a person skipped
                            // here for dates, or not returned by the service, can still be taken
                            // from a later guarantee where they are current.
                            if (!bpuTraitees.Contains(beneficiaireOE.bpuPersonne))
                            {
                                if (beneficiaireOE.dtDebValid != null)
                                {
                                    DateTime dateActuelle = DateTime.Now;
                                    DateTime? dtDebValidTime = DateHelper.createDateTime(DateHelper.getDateFormat(beneficiaireOE.dtDebValid));

                                    // Comparing with a null DateTime? gives false, so a date
                                    // createDateTime cannot build does not exclude the person.
                                    if (dateActuelle < dtDebValidTime)
                                    {
                                        continue;
                                    }
                                }

                                if (beneficiaireOE.dtFinValid != null)
                                {
                                    DateTime dateActuelle = DateTime.Now;
                                    DateTime? dtFinValidTime = DateHelper.createDateTime(DateHelper.getDateFormat(beneficiaireOE.dtFinValid));

                                    // A person whose validity ended before now is left out, for
                                    // example an end of last month.
                                    if (dateActuelle > dtFinValidTime)
                                    {
                                        continue;
                                    }
                                }

                                // Only beneficiaries whose registration has no end date are
                                // fetched.
                                if (beneficiaireOE.dtFinEnregistrement == null)
                                {
                                    try
                                    {
                                        Personne personne = await servicePersonne.consulterPersonne(beneficiaireOE.bpuPersonne);
                                        if (personne != null)
                                        {
                                            // Clean is applied before the person enters the list
                                            // the picker shows.
                                            personne.Clean();
                                            List<Personne> liste;
                                            // TryGetValue leaves liste null for any lienFamilial
                                            // other than the five keys, so such people are
                                            // reported as CP9 and skipped.
                                            PersonnesParTypeLienFamilial.TryGetValue(beneficiaireOE.lienFamilial, out liste);
                                            if (liste == null)
                                            {
                                                AnalyticsHelper.TrackEventAppCenter("CP9 - Lien familial inconnu " + beneficiaireOE.lienFamilial, new Dictionary<string, string> { { "NumAdherent", UserHelper.NumAdherent }, { "Garantie", garantieOE.libelleCourt }, { "Bene", beneficiaireOE.bpuPersonne } });
                                                // This continue moves to the next beneficiary; the
                                                // bpu is not recorded.
                                                continue;
                                            }
                                            liste.Add(personne);
                                            bpuTraitees.Add(beneficiaireOE.bpuPersonne);
                                        }
                                    }
                                    catch (TimeoutApplicationException)
                                    {
                                        UserHelper.LogOut();
                                        IsBusy = false;
                                        // An empty dictionary, not the partial one, so
                                        // LoadDataAsync stops without showing incomplete data.
                                        return new Dictionary<string, List<Personne>>();
                                    }
                                }

                            }
                        }


                    }
                }

            }
            catch (NullReferenceException e)
            {
                AnalyticsHelper.TrackEventAppCenter("CP10 - " + e.Message, new Dictionary<string, string> { { "NumAdherent", UserHelper.NumAdherent } });
            }

            return PersonnesParTypeLienFamilial;
        }

        /// <summary>
        /// Fetches the insurer contact for the current contract and fills the address lines, the
        /// list of phone numbers and the number used by the call button. async void and started
        /// without await from LoadDataAsync.
        /// </summary>
        private async void GetContactMutuelle()
        {
            
            IAppMobileRestService service = DependencyService.Get<IAppMobileRestService>();
            // Without a current contract there is no insurer to show.
            if (UserHelper.Contrat == null)
            {
                return;
            }
            try
            {
                ContactMutuelle cm = await service.GetContactMutuelle(UserHelper.Contrat.numContrat, UserHelper.Contrat.numAdherent);

                if (cm == null)
                {
                    // A null answer leaves the previous address and phone lists in place.
                    IsBusy = false;
                    return;
                }

                // Long address lines are cut into chunks of five words so each fits on one display
                // line.
                ObservableCollection<string> coll = new ObservableCollection<string>();
                if (cm.adresse != null)
                {
                    foreach (string s in cm.adresse)
                    {
                        // Splitting on single spaces means two spaces in a row make an empty word
                        // that counts toward the five.
                        string[] split = s.Split(' ');
                        if (split.Length > 5)
                        {
                            String temp = "";
                            int counter = 0;
                            foreach (string splitted in split)
                            {
                                // Each chunk begins with a space: "12 rue de la Paix 75002 Paris"
                                // has seven words and gives " 12 rue de la Paix" and " 75002
                                // Paris".
                                temp += " " + splitted;
                                counter++;
                                if (counter == 5)
                                {
                                    coll.Add(temp);
                                    temp = "";
                                    counter = 0;
                                }
                            }
                            // A line whose word count is a multiple of five leaves no last chunk.
                            if (counter > 0)
                            {
                                coll.Add(temp);
                            }
                        } else
                        {
                            // A line of five words or fewer is kept unchanged, without the leading
                            // space.
                            coll.Add(s);
                        }
                        
                    }
                }
                // Assigned even when empty, so the setter sets the height to 0 and
                // AdresseMutuelleEmpty becomes true.
                AdresseMutuelle = coll;

                ObservableCollection<string> coll2 = new ObservableCollection<string>();
                if (cm.telephone != null)
                {
                    foreach (string s in cm.telephone)
                    {
                        coll2.Add(s);
                    }
                }
                TelephoneMutuelle = coll2;

                // A separate field from the displayed list; OnTapCallMutuelle dials this number.
                NumeroAppelMutuelle = cm.numeroTelephone;

            }
            catch (TimeoutApplicationException)
            {
                // Nothing on the page is changed on timeout apart from IsBusy.
                UserHelper.LogOut();
                IsBusy = false;
            }
        }

        /// <summary>
        /// Rebuilds both guarantee lists for SelectedAyantDroit from UserHelper.Contrats, applying
        /// the same date and registration checks as GetPersonneParLienFamilial. The lists are
        /// cleared in place, so their setters and Empty notifications do not run; the caller must
        /// redraw with AfficherGaranties.
        /// </summary>
        private void AlimenterListGarantiesBeneficiaireSelectionne()
        {
            // Clearing first means a contract list that is null leaves both lists empty rather
            // than showing the previous person.
            GarantiesPrevoyance.Clear();
            GarantiesSante.Clear();

            // Missing contracts, guarantees or beneficiaries are skipped, as in
            // GetPersonneParLienFamilial.
            if (UserHelper.Contrats == null)
            {
                return;
            }
            foreach (Contrat contratOE in UserHelper.Contrats)
            {
                if (contratOE.garanties == null)
                {
                    continue;
                }
                foreach (Garantie garantieOE in contratOE.garanties)
                {
                    if (garantieOE.beneficiaires == null)
                    {
                        continue;
                    }
                    foreach (Beneficiaire beneficiaireOE in garantieOE.beneficiaires)
                    {
                        // SelectedAyantDroit must be set here; its bpu is compared with each
                        // beneficiary's bpuPersonne.
                        if (SelectedAyantDroit.bpu.Equals(beneficiaireOE.bpuPersonne))
                        {
                            if (beneficiaireOE.dtDebValid != null)
                            {
                                DateTime dateActuelle = DateTime.Now;
                                DateTime? dtDebValidTime = DateHelper.createDateTime(DateHelper.getDateFormat(beneficiaireOE.dtDebValid));

                                // Same rule as in GetPersonneParLienFamilial: a start date in the
                                // future hides the guarantee, and a date that cannot be built
                                // hides nothing.
                                if (dateActuelle < dtDebValidTime)
                                {
                                    continue;
                                }
                            }

                            if (beneficiaireOE.dtFinValid != null)
                            {
                                DateTime dateActuelle = DateTime.Now;
                                DateTime? dtFinValidTime = DateHelper.createDateTime(DateHelper.getDateFormat(beneficiaireOE.dtFinValid));

                                if (dateActuelle > dtFinValidTime)
                                {
                                    continue;
                                }
                            }

                            if (beneficiaireOE.dtFinEnregistrement == null)
                            {
                                // A guarantee is shown only when it is flagged displayed and its
                                // typeRisque is exactly "SANTE" or "PREVOYANCE"; other types are
                                // dropped.
                                if (garantieOE.displayed && "SANTE".Equals(garantieOE.typeRisque))
                                {
                                    // DateEffet is the beneficiary's start date in DateHelper's
                                    // display format, not the guarantee's own date.
                                    GarantieView garantieView = new GarantieView
                                    {
                                        DateEffet = DateHelper.getDateFormat(beneficiaireOE.dtDebValid),
                                        Libelle = garantieOE.libelleLong,
                                        LibelleCourt = garantieOE.libelleCourt
                                    };
                                    GarantiesSante.Add(garantieView);
                                }
                                else if (garantieOE.displayed && "PREVOYANCE".Equals(garantieOE.typeRisque))
                                {
                                    GarantieView garantieView = new GarantieView
                                    {
                                        DateEffet = DateHelper.getDateFormat(beneficiaireOE.dtDebValid),
                                        Libelle = garantieOE.libelleLong,
                                        LibelleCourt = garantieOE.libelleCourt
                                    };
                                    GarantiesPrevoyance.Add(garantieView);
                                }
                            }
                        }
                    }
                }

            }

            // Both lists are sorted the same way by the same method.
            TrierGaranties(GarantiesSante);
            TrierGaranties(GarantiesPrevoyance);
        }

        /// <summary>
        /// Sorts a list in place: entries whose LibelleCourt starts with "S" come first, then all
        /// others, including those with a null LibelleCourt, each part ordered by LibelleCourt. For
        /// example "PX1", "SB", "SA" becomes "SA", "SB", "PX1". The caller's list instance is kept,
        /// because it is the same object the page exposes.
        /// </summary>
        private void TrierGaranties(List<GarantieView> garanties)
        {
            List<GarantieView> garantiesSante = new List<GarantieView>();
            List<GarantieView> garantiesPrevoyance = new List<GarantieView>();

            foreach (GarantieView gar in garanties)
            {
                // StartsWith with no comparison argument uses the current culture.
                if (gar.LibelleCourt != null && gar.LibelleCourt.StartsWith("S"))
                {
                    garantiesSante.Add(gar);
                }
                else
                {
                    garantiesPrevoyance.Add(gar);
                }
            }

            garantiesSante = garantiesSante.OrderBy(o => o.LibelleCourt).ToList();
            garantiesPrevoyance = garantiesPrevoyance.OrderBy(o => o.LibelleCourt).ToList();

            // Cleared and refilled rather than reassigned, so the field still points to the list
            // passed in.
            garanties.Clear();
            garanties.AddRange(garantiesSante);
            garanties.AddRange(garantiesPrevoyance);
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Without a logged-in person nothing is loaded and no button handler is attached.
            if (UserHelper.loggedPersonne == null)
            {
                UserHelper.LogOut();
                return;
            }

            // Starts loading without waiting, so the lines below run first on the lists as they
            // are, and LoadDataAsync redraws them when it ends.
            LoadDataAsync();

            AfficherGaranties(GarantiesSante);
            ModeSante = true;

            // Attached on each appearance and detached in OnDisappearing, so a button never ends
            // up with its handler twice after the page is shown again.
            BtAttestation.Clicked += OnTapEcranAttestation;
            BtCarteTiersPayant.Clicked += OnTapRecevoirCarteTiersPayant;
            BtECarteTiersPayant.Clicked += OnTapVoirECarteTiersPayantAsync;
            BtNousEcrire.Clicked += onTapNousEcrire;
        }

        private async void onTapNousEcrire(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-mon-contrat", "clic", "melrono-bouton-nous-ecrire | ecran-mon-contrat");

            // The leading slashes make this an absolute Shell route, replacing the navigation
            // stack.
            await Shell.Current.GoToAsync("//nous_ecrire");
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Removing a handler that was never attached, as when OnAppearing returned early, does
            // nothing in C#.
            BtAttestation.Clicked -= OnTapEcranAttestation;
            BtCarteTiersPayant.Clicked -= OnTapRecevoirCarteTiersPayant;
            BtECarteTiersPayant.Clicked -= OnTapVoirECarteTiersPayantAsync;
            BtNousEcrire.Clicked -= onTapNousEcrire;
        }

        public async void OnTapCallMutuelle(object sender, EventArgs e)
        {
            // The call is offered only when phone permission is granted; otherwise the tap does
            // nothing.
            var status = await DependencyService.Get<ICheckPermission>().CheckAndRequestPhonePermission();
            if (status.Equals(PermissionStatus.Granted))
            {
                if (await DisplayAlert(AppResources.TitleAlertMessageCallMutuelle, AppResources.MessageAlertCallMutuelle, AppResources.Oui, AppResources.Non))
                {
                    // Set before opening the dialer and left true when it opens; it is reset only
                    // when PhoneDialer.Open throws.
                    UserHelper.DisableLogOut = true;
                    try
                    {
                        AnalyticsHelper.trackEvent("melrono-mon-contrat", "appel", "melrono-bouton-telephone | ecran-mon-contrat");

                        // NumeroAppelMutuelle stays null until GetContactMutuelle has set it.
                        PhoneDialer.Open(NumeroAppelMutuelle);
                    }
                    catch (Exception ex)
                    {
                        // The dialer did not open: the app stays in the foreground.
                        UserHelper.DisableLogOut = false;
                        await DisplayAlert(AppResources.ErrorTitreMessageErreur, ex.Message, AppResources.OK);
                    };
                }
            }
        }


        /// <summary>
        /// Suspended users get a translated explanation instead of the documents screen.
        /// </summary>
        public async void OnTapEcranAttestation(object sender, EventArgs e)
        {
            

            // TranslateExtension is used directly: Text holds a resource key and ProvideValue
            // returns the translated text.
            TranslateExtension tex = new TranslateExtension();
            if (UserHelper.isSuspendu)
            {
                tex.Text = "ContratPageProblemeDroitAttestationEntete";
                var entete = tex.ProvideValue(null);

                tex.Text = "ContratPageProblemeDroitAttestationContenu";
                var contenu = tex.ProvideValue(null);

                await DisplayAlert(entete.ToString(), contenu.ToString(), AppResources.OK);
                return;
            }

            AnalyticsHelper.trackEvent("melrono-mon-contrat", "clic", "melrono-bouton-recevoir-une-attestation | ecran-mon-contrat");
            AnalyticsHelper.trackPage("Mon contrat - Recevoir une attestation");

            // The query string tells the documents page which kind of documents to list.
            await Shell.Current.GoToAsync("documents?getTypeDocuments=contrat");

        }

        /// <summary>
        /// Asks the server to email the third-party payment card as a PDF. The email is reloaded
        /// first, and a failed send shows a message; the same message appears when no email is
        /// known.
        /// </summary>
        public async void OnTapRecevoirCarteTiersPayant(object sender, EventArgs e)
        {
            

            
            TranslateExtension tex = new TranslateExtension();
            if (UserHelper.isSuspendu)
            {
                tex.Text = "ContratPageProblemeDroitCarteTPEntete";
                var entete = tex.ProvideValue(null);

                tex.Text = "ContratPageProblemeDroitCarteTPContenu";
                var contenu = tex.ProvideValue(null);

                await DisplayAlert(entete.ToString(), contenu.ToString(), AppResources.OK);
                return;
            }

            AnalyticsHelper.trackEvent("melrono-mon-contrat", "clic", "melrono-bouton-recevoir-ma-carte-TP | ecran-mon-contrat");
                

            try
            {
                IsBusy = true;

                // Reloads the personal details so UserHelper.mailLoggedPersonne holds the current
                // address.
                await UserHelper.chargerInformationsPersonnelles(UserHelper.loggedPersonne.bpu);
                string email = UserHelper.mailLoggedPersonne;

                IContratRestService contratService = DependencyService.Get<IContratRestService>();
                bool fileCreated = false;

                // With no email, fileCreated stays false and the user sees the "card not
                // available" message.
                if (email != null && email.Length > 0)
                {
                    try
                    {
                        // Only a timeout of this call logs out; a timeout in
                        // chargerInformationsPersonnelles reaches the generic catch and shows the
                        // error alert instead.
                        fileCreated = await contratService.SendCarteTiersPayantPDFAsync(UserHelper.numAdherent, UserHelper.loggedPersonne.bpu, UserHelper.loggedPersonne.id.valeur, email);
                    }
                    catch (TimeoutApplicationException)
                    {
                        UserHelper.LogOut();
                        IsBusy = false;
                        return;
                    }
                }
                   
                IsBusy = false;

                if (fileCreated)
                {
                    await DisplayAlert("Succès", "Votre carte de Tiers Payant en version PDF a été envoyée sur " + email + ".", AppResources.OK);
                }
                else
                {
                    await DisplayAlert("Erreur", "Carte non disponible : votre carte Tiers payant sera disponible prochainement. Nous vous invitons à revenir plus tard pour la télécharger.", AppResources.OK);
                }

            }
            catch (Exception)
            {
                IsBusy = false;
                await DisplayAlert("Erreur", "Une erreur s'est produite, veuillez réessayer ultérieurement.", AppResources.OK);
            }

        }


		public async void OnTapVoirECarteTiersPayantAsync(object sender, EventArgs e)
		{
			//On vérifie que l'utilisateur ne soit pas suspendu
			if (UserHelper.isSuspendu)
			{
                // Same suspended-user check and translated texts as the paper card button.
                TranslateExtension _transla = new TranslateExtension();
                _transla.Text = "ContratPageProblemeDroitCarteTPEntete";
                string _TitleSuspendu = _transla.ProvideValue(null).ToString();
                _transla.Text = "ContratPageProblemeDroitCarteTPContenu";
                string _MessageSuspendu = _transla.ProvideValue(null).ToString();
				await DisplayAlert(_TitleSuspendu,
								   _MessageSuspendu, 
								   AppResources.OK);
				return;
			}
			AnalyticsHelper.trackEvent("melrono-mon-contrat", "clic", "melrono-bouton-afficher-ma-ecarte-TP | ecran-mon-contrat");
			// A relative route, so the card page is pushed on top of this one.
			await Shell.Current.GoToAsync("carte_tp");
		}

		public async void OnTapAmeliFr(object sender, EventArgs e)
		{
			// Opens the web address below with Xamarin.Essentials Launcher.
			await Launcher.OpenAsync(new Uri("http://www.ameli.fr"));
		}

		/// <summary>
		/// Same permission and confirmation flow as OnTapCallMutuelle with its own alert texts;
		/// unlike that method it does not change UserHelper.DisableLogOut.
		/// </summary>
		public async void OnTapCallCpam(object sender, EventArgs e)
		{
			var status = await DependencyService.Get<ICheckPermission>().CheckAndRequestPhonePermission();
			if (status.Equals(PermissionStatus.Granted))
			{
				if (await DisplayAlert(AppResources.TitleAlertMessageCallCPAM, AppResources.MessageAlertCallCPAM, AppResources.Oui, AppResources.Non))
				{
						try
						{
							AnalyticsHelper.trackEvent("melrono-mon-contrat", "appel", "melrono-bouton-telephone | ecran-mon-contrat");
							PhoneDialer.Open(this.NumeroAppelMutuelle);
						}
						catch (Exception ex)
						{
							await DisplayAlert(AppResources.ErrorTitreMessageErreur, ex.Message, AppResources.OK);
						}
				}
			}
		}

		public async void Click_Back(object sender, EventArgs e)
		{
			// Absolute route back to the home page.
			await Shell.Current.GoToAsync("//accueil");
		}

		protected override bool OnBackButtonPressed()
		{
			// Navigation is started without awaiting, and returning true tells the platform the
			// back press was handled, so the default back action does not run.
			Shell.Current.GoToAsync("//accueil");
			return true;
		}

		void PickerBeneficiaire_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			// Replacing the list of beneficiaries raises the event with nobody selected.
			if (this.pickerAyantDroit.SelectedItem == null) return;
			// Refills the lists for the newly chosen person and always returns to the health tab.
			this.AlimenterListGarantiesBeneficiaireSelectionne();
			this.ModeSante = true;
			this.ModePrevoyance = false;
			this.AfficherGaranties(this.GarantiesSante);
            //Envoi analytics
            String _beneficiaireAnalytics = this.pickerAyantDroit.SelectedItem.ToString();
            // Spaces in the beneficiary name become hyphens and the text is lowercased, so "Jean
            // Dupont" gives "melrono-liste-deroulante-domaine-jean-dupont".
            AnalyticsHelper.trackEvent("melrono-mon-contrat", "clic", "melrono-liste-deroulante-domaine-"+ _beneficiaireAnalytics.ToLower().Replace(" ","-") + " | ecran-mon-contrat");
		}

		/// <summary>
		/// Rebuilds GridGaranties from a list, one row per guarantee: logo in column 0, label in
		/// column 1 and effective date in column 2. GarantiesVide is set false first and true only
		/// for an empty list, so the empty-state binding follows the list just drawn.
		/// </summary>
		private void AfficherGaranties(List<GarantieView> garanties)
		{
			// Rows from the previous list are removed first; otherwise the new labels would lie on
			// top of the old ones.
			this.GridGaranties.Children.Clear();
			this.GarantiesVide = false;

			if(garanties.Count == 0)
			{
				this.GarantiesVide = true;
				return;
			}

			// Row index: the first guarantee goes in row 0, the second in row 1, and so on.
			int i = 0;
			foreach(GarantieView garantie in garanties)
			{
				Label labelLibelle = new Label()
				{
					Text = "- "+garantie.Libelle,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.Start,
					TextColor = (Color)Application.Current.Resources["VioletOBVETEC"],
					Margin = 0
				};

				Label labelDate = new Label()
				{
					Text = garantie.DateEffet,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.End,
					TextColor = (Color)Application.Current.Resources["VioletOBVETEC"],
					Margin = 0
				};

				// Only the guarantee with LibelleCourt "DSMAI" gets an image in the first column;
				// other rows leave it empty.
				if (garantie.LibelleCourt.Equals("DSMAI"))
				{
					Image img = new Image { 
						Source = "logo_smaid.png",
						HeightRequest = 25,
						Margin = 0
					};
                    GridGaranties.Children.Add(img, 0, i);
				}

				// Grid.Children.Add(view, column, row) places the label; the image above uses the
				// same row.
				this.GridGaranties.Children.Add(labelLibelle, 1, i);
				this.GridGaranties.Children.Add(labelDate, 2, i);

				i = i+1;
			}

		}
    }
}
