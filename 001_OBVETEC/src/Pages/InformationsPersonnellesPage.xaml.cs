/*
 * Shows the logged-in member's name, address, phones, email, birth date, bank accounts and
 * referral code, with the page acting as its own binding context. Each setter raises a change
 * notification for its value and for the Has/HasNot flags built on it, so the XAML can show or
 * hide blocks. OnAppearing re-raises the permission flags and starts LoadData. LoadData clears the
 * fields, awaits the reload in UserHelper, then reads its coordinate and bank lists, formats
 * phones and masks IBANs, and fetches the referral code last. The tap handlers log an analytics
 * event and navigate through Shell routes, or open the system share sheet.
 */
using OBVETEC.Entites.Coordonnee;
using OBVETEC.Entites.CoordonneeBancaire;
using OBVETEC.Entites.Personne;
using OBVETEC.Entites.RefCommune;
using OBVETEC.Services;
using OBVETEC.Tools;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationsPersonnellesPage : ContentPage
    {
        // PROPRIETES
        private string nomAdherent;
        private string adresse1;
        private string adresse2;
        private string adresse3;
        private string adresse4;
        private string adresseCPVille;
        private string numPortable;
        private string numFixe;
        private string adresseEmail;
        private string dateNaissance;
        private string codeParrainage;

        private string banqueRemboursement;
        private string iBANRemboursement;
        private string titulaireRemboursement;
        private string bicRemboursement;

        private string banquePrelevements;
        private string iBANPrelevements;
        private string titulairePrelevements;
        private string bicPrelevements;

        /// <summary>
        /// Read from IncidentHelper on every get; nothing in this class raises a change
        /// notification for it, so a binding only sees the value it had when the binding was
        /// evaluated.
        /// </summary>
        public bool IsInformationsPersonnellesIndisponible
        {
            get
            {
                return IncidentHelper.Informations_Personnelles;
            }
        }
        public string NomAdherent
        {
            get { return nomAdherent; }
            set { nomAdherent = value; OnPropertyChanged("NomAdherent"); }
        }
        public string Adresse1
        {
            get { return adresse1; }
            set { adresse1 = value; OnPropertyChanged("Adresse1"); }
        }
        public string Adresse2
        {
            get { return adresse2; }
            // Notifying HasAdresse2 as well is what lets a binding on the flag follow the value;
            // without it the flag would keep its first result.
            set { adresse2 = value; OnPropertyChanged("Adresse2"); OnPropertyChanged("HasAdresse2"); }
        }
        public Boolean HasAdresse2
        {
            get
            {
                return !String.IsNullOrEmpty(Adresse2);
            }
        }
        public string Adresse3
        {
            get { return adresse3; }
            set { adresse3 = value; OnPropertyChanged("Adresse3"); OnPropertyChanged("HasAdresse3"); }
        }
        public Boolean HasAdresse3
        {
            get
            {
                return !String.IsNullOrEmpty(Adresse3);
            }
        }
        public string Adresse4
        {
            get { return adresse4; }
            set { adresse4 = value; OnPropertyChanged("Adresse4"); OnPropertyChanged("HasAdresse4"); }
        }
        public Boolean HasAdresse4
        {
            get
            {
                return !String.IsNullOrEmpty(Adresse4);
            }
        }
        public string AdresseCPVille
        {
            get { return adresseCPVille; }
            set { adresseCPVille = value; OnPropertyChanged("AdresseCPVille"); }
        }
        public string NumPortable
        {
            get { return numPortable; }
            // Both flags of the pair are notified because each is derived from NumPortable, and
            // the XAML can bind one to show the number and the other to show a fallback.
            set { numPortable = value; OnPropertyChanged("NumPortable"); OnPropertyChanged("HasNumPortable"); OnPropertyChanged("HasNotNumPortable");}
        }
        public string NumFixe
        {
            get { return numFixe; }
            set { numFixe = value; OnPropertyChanged("NumFixe"); OnPropertyChanged("HasNumFixe"); OnPropertyChanged("HasNotNumFixe");}
        }
        public string AdresseEmail
        {
            get { return adresseEmail; }
            set { adresseEmail = value; OnPropertyChanged("AdresseEmail"); OnPropertyChanged("HasAdresseEmail"); OnPropertyChanged("HasNotAdresseEmail"); }
        }
        public Boolean HasAdresseEmail
        {
            get
            {
                return !String.IsNullOrEmpty(AdresseEmail);
            }
        }
        public Boolean HasNotAdresseEmail
        {
            get
            {
                return !HasAdresseEmail;
            }
        }
        public string DateNaissance
        {
            get { return dateNaissance; }
            // Same pattern as the phone and email setters: value plus both derived flags.
            set { dateNaissance = value; OnPropertyChanged("DateNaissance"); OnPropertyChanged("HasDateNaissance"); OnPropertyChanged("HasNotDateNaissance"); }
        }
        public Boolean HasNumFixe
        {
            get { return !String.IsNullOrEmpty(NumFixe); }
        }

        public Boolean HasNotNumFixe
        {
            get { return !HasNumFixe; }
        }


        public Boolean HasNumPortable
        {
            get { return !String.IsNullOrEmpty(NumPortable); }
        }

        public Boolean HasNotNumPortable
        {
            get { return !HasNumPortable; }
        }

        public Boolean HasDateNaissance
        {
            get { return !String.IsNullOrEmpty(DateNaissance); }
        }
        public Boolean HasNotDateNaissance
        {
            get { return !HasDateNaissance; }
        }
        public string CodeParrainage
        {
            get { return codeParrainage; }
            // HasCodeParrainage is only recomputed when this setter runs, which happens once per
            // load, after the service call returns.
            set { codeParrainage = value; OnPropertyChanged("CodeParrainage"); OnPropertyChanged("HasCodeParrainage"); }
        }
        public Boolean HasCodeParrainage
        {
            get { return !String.IsNullOrEmpty(CodeParrainage); }
        }

        public string BanqueRemboursement
        {
            get { return banqueRemboursement; }
            set { banqueRemboursement = value; OnPropertyChanged("BanqueRemboursement"); OnPropertyChanged("HasRemboursement"); }
        }
        public string IBANRemboursement
        {
            get { return iBANRemboursement; }
            set { iBANRemboursement = value; OnPropertyChanged("IBANRemboursement"); OnPropertyChanged("HasRemboursement"); }
        }
        public string TitulaireRemboursement
        {
            get { return titulaireRemboursement; }
            set { titulaireRemboursement = value; OnPropertyChanged("TitulaireRemboursement"); OnPropertyChanged("HasRemboursement"); }
        }
        public string BicRemboursement
        {
            get { return bicRemboursement; }
            set { bicRemboursement = value; OnPropertyChanged("BicRemboursement"); OnPropertyChanged("HasRemboursement"); }
        }
        // sera vrai si les 4 items de remboursement sont complets
        public bool HasRemboursement
        {
            get
            {
                // Requires the refund permission plus four non-empty values. LoadData prefixes the
                // IBAN and BIC with labels and builds the holder as civilite + " " + titulaire, so
                // those three are never empty once an account is found. Even a null BIC yields
                // "BIC : ". In practice only an empty agency name or the permission turns this
                // false after a match.
                return (Moncompte_Infos_Bancaires_Rib_Remb &&
                        !String.IsNullOrEmpty(IBANRemboursement) &&
                        !String.IsNullOrEmpty(BicRemboursement) &&
                        !String.IsNullOrEmpty(TitulaireRemboursement) &&
                        !String.IsNullOrEmpty(BanqueRemboursement));
            }
        }

        public string BanquePrelevements
        {
            get { return banquePrelevements; }
            set { banquePrelevements = value; OnPropertyChanged("BanquePrelevements"); OnPropertyChanged("HasPrelevement"); }
        }
        public string IBANPrelevements
        {
            get { return iBANPrelevements; }
            set { iBANPrelevements = value; OnPropertyChanged("IBANPrelevements"); OnPropertyChanged("HasPrelevement"); }
        }
        public string TitulairePrelevements
        {
            get { return titulairePrelevements; }
            set { titulairePrelevements = value; OnPropertyChanged("TitulairePrelevements"); OnPropertyChanged("HasPrelevement"); }
        }
        public string BicPrelevements
        {
            get { return bicPrelevements; }
            set { bicPrelevements = value; OnPropertyChanged("BicPrelevements"); OnPropertyChanged("HasPrelevement"); }
        }

        // sera vrai si les 4 items de prélèvements sont complets
        public bool HasPrelevement
        {
            get
            {
                // Same rule as HasRemboursement, for the direct-debit account and its permission.
                return (Moncompte_Infos_Bancaires_Rib_Prelev &&
                        !String.IsNullOrEmpty(IBANPrelevements) &&
                        !String.IsNullOrEmpty(BicPrelevements) &&
                        !String.IsNullOrEmpty(TitulairePrelevements) &&
                        !String.IsNullOrEmpty(BanquePrelevements));
            }
        }

        /// <summary>
        /// These forward to PermissionHelper on each read. The UI only picks up a change when
        /// OnAppearing raises their names again.
        /// </summary>
        public bool MonCompte_MesInformations_Modification { get { return PermissionHelper.MonCompte_MesInformations_Modification; } }
        public bool MonCompte_MesInfos_Parrainage { get { return PermissionHelper.MonCompte_MesInfos_Parrainage; } }
        public bool Moncompte_Infos_Bancaires { get { return PermissionHelper.Moncompte_Infos_Bancaires; } }
        public bool Moncompte_Infos_Bancaires_Rib_Prelev { get { return PermissionHelper.Moncompte_Infos_Bancaires_Rib_Prelev; } }
        public bool Moncompte_Infos_Bancaires_Rib_Remb { get { return PermissionHelper.Moncompte_Infos_Bancaires_Rib_Remb; } }


        // Contructeur
        public InformationsPersonnellesPage()
        {
            // Set before InitializeComponent so that the bindings created from XAML already
            // resolve against this page.
            BindingContext = this;

            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);
            // The back button opens the Shell flyout instead of leaving the page.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                Command = new Command(() =>
                {
                    Shell.Current.FlyoutIsPresented = true;
                })
            });


        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Raised again on each appearance because the values come from PermissionHelper and
            // may have changed while the page was hidden.
            OnPropertyChanged("MonCompte_MesInformations_Modification");
            OnPropertyChanged("MonCompte_MesInfos_Parrainage");
            OnPropertyChanged("Moncompte_Infos_Bancaires");
            OnPropertyChanged("Moncompte_Infos_Bancaires_Rib_Prelev");
            OnPropertyChanged("Moncompte_Infos_Bancaires_Rib_Remb");

            // LoadData is async void, so OnAppearing returns before the data arrives and does not
            // wait for it.
            LoadData();

            
        }
        // METHODES
        public async void LoadData()
        {
            // A logged-in person is required. Its bpu, prenom, nom and dateNaissance are all read
            // below, and this reference is taken once, before the reload.
            var personne = UserHelper.loggedPersonne;
            // Shell keeps the page: each load starts from empty values, so nothing of a previous
            // member, nor a deleted entry, stays on screen.
            NumFixe = NumPortable = AdresseEmail = Adresse1 = Adresse2 = Adresse3 = Adresse4 = AdresseCPVille = null;
            // DateNaissance and CodeParrainage are not cleared here: they keep their previous
            // value until they are reassigned later in this method.
            BanqueRemboursement = IBANRemboursement = TitulaireRemboursement = BicRemboursement = null;
            BanquePrelevements = IBANPrelevements = TitulairePrelevements = BicPrelevements = null;

            // Page.IsBusy is raised for the duration of the reload.
            IsBusy = true;
            await UserHelper.chargerInformationsPersonnelles(personne.bpu);
            IsBusy = false;

            // Read after the await, so these lists are the ones filled by the reload just
            // completed.
            List<Coordonnee> loggedPersonneCoordonnee = UserHelper.loggedPersonneCoordonnee;
            List<CoordonneeBancaire> loggedPersonneCoordonneeBancaire = UserHelper.loggedPersonneCoordonneeBancaire;

            // Capitalises the first name and keeps the last name as stored: prenom "jEAN" with nom
            // "DUPONT" gives "Jean DUPONT". prenom must have at least one character for the index
            // and Substring to work.
            NomAdherent = personne.prenom.ToCharArray()[0].ToString().ToUpper() + personne.prenom.Substring(1).ToLower() + " " + personne.nom;

            if (loggedPersonneCoordonnee != null)
            {
                foreach (var item in loggedPersonneCoordonnee)
                {
                    // Only active entries with a media part are used. If several entries share a
                    // type, the last one in the list wins, since each match overwrites the
                    // property.
                    if (item != null && item.active == true && item.coordonneeMediatique != null)
                    {
                        // The case is chosen by both the runtime type of coordonneeMediatique and
                        // the type code of refCoordonnee. Entries matching none of the four pairs
                        // are ignored.
                        if (item.coordonneeMediatique is Telephone && "FIXE_PERSONNEL".Equals(item.refCoordonnee.type))
                        {
                            Telephone telephone = ((item.coordonneeMediatique as Telephone));
                            NumFixe = telephone.numero.numero;
                        }
                        else if (item.coordonneeMediatique is Email && "EMAIL_PERSONNEL".Equals(item.refCoordonnee.type))
                        {
                            Email email = ((item.coordonneeMediatique as Email));
                            AdresseEmail = email.valeur.valeur;
                        }
                        else if (item.coordonneeMediatique is Telephone && "PORTABLE_PERSONNEL".Equals(item.refCoordonnee.type))
                        {
                            Telephone telephone = ((item.coordonneeMediatique as Telephone));
                            NumPortable = telephone.numero.numero;

                        }
                        else if (item.coordonneeMediatique is Adresse && "ADRESSE_PRINCIPALE".Equals(item.refCoordonnee.type))
                        {
                            AdressePostale adressePostale = ((item.coordonneeMediatique as Adresse).adressePostale);
                            if (adressePostale != null)
                            {
                                //Adresse1
                                string bisVoie = "";
                                // The bis/ter part gets its leading space only when present: "12"
                                // "BIS" "RUE" "DES LILAS" gives "12 BIS RUE DES LILAS", and
                                // without it "12 RUE DES LILAS".
                                if (adressePostale.typeBisVoie != null && adressePostale.typeBisVoie.Length > 0)
                                {
                                    bisVoie = " " + adressePostale.typeBisVoie;
                                }
                                Adresse1 = adressePostale.numVoie + bisVoie + " " + adressePostale.typeVoie + " " + adressePostale.nomVoie;

                                //Adresse2
                                Adresse2 = adressePostale.cplAdr2;

                                //Adresse3
                                Adresse3 = adressePostale.cplAdr3;

                                //Adresse4
                                Adresse4 = adressePostale.cplAdr5;

                                //CP+ Ville
                                AdresseCPVille = adressePostale.codePostal + " " + adressePostale.libelleAcheminement;
                            }
                        }
                    }
                }
            }

            //Date de naissance
            DateNaissance = DateHelper.formatDate(personne.dateNaissance);

            //Format téléphone
            NumFixe = FormatTelephone(NumFixe);
            // Formatting runs after the loop on whatever it found; a number not found stays null,
            // because FormatTelephone returns null unchanged.
            NumPortable = FormatTelephone(NumPortable);

            // Both usage checks are separate ifs, not else-if, so one account carrying both usages
            // fills the debit and the refund blocks. A later matching account overwrites an
            // earlier one.
            if (loggedPersonneCoordonneeBancaire != null)
            {
                foreach (var item in loggedPersonneCoordonneeBancaire)
                {
                    if (item != null && item.actif == true && item.usageCompteBancaires != null)
                    {
                        if (item.usageCompteBancaires.Contains("COTISATION_RC"))
                        {
                            // The agency name is the only one of the four values used as-is, so it
                            // is the one that can leave HasPrelevement false.
                            BanquePrelevements = item.compteBancaire.libelleAgence;
                            TitulairePrelevements = item.compteBancaire.civilite + " " + item.compteBancaire.titulaire;
                            // iban must be non-null here, while bic is null-tolerant through ?.
                            // below.
                            IBANPrelevements = "IBAN : " + FormatIban(item.compteBancaire.iban.valeur);
                            BicPrelevements = "BIC : " + item.compteBancaire.bic?.valeur;
                        }

                        if (item.usageCompteBancaires.Contains("LIQUIDATION_RC"))
                        {
                            BanqueRemboursement = item.compteBancaire.libelleAgence;
                            TitulaireRemboursement = item.compteBancaire.civilite + " " + item.compteBancaire.titulaire;
                            IBANRemboursement = "IBAN : " + FormatIban(item.compteBancaire.iban.valeur);
                            BicRemboursement = "BIC : " + item.compteBancaire.bic?.valeur;
                        }
                    }
                }
            }
            // Fetched after all other fields are set, so the referral block appears last. The
            // result goes through the setter so that HasCodeParrainage is refreshed.
            CodeParrainage = await DependencyService.Get<IContratRestService>().GetCodeParrainageByBpuAdherent(personne.bpu);

        }
        /// <summary>
        /// Removes spaces, dots, dashes and slashes. A 10-character result is regrouped in dotted
        /// pairs: "06 12-34/56.78" becomes "0612345678", then "06.12.34.56.78". Other lengths are
        /// returned stripped but ungrouped, and null or empty input is returned as given.
        /// </summary>
        private string FormatTelephone(string telephone)
        {
            string numTel = telephone;
            if (numTel != null && !numTel.Equals(string.Empty))
            {
                numTel = numTel.Replace(" ", "").Replace(".", "").Replace("-", "").Replace("/", "").Trim();
                if (numTel.Length == 10)
                {
                    // Each two-character match not at the end gets a dot appended, so the last
                    // pair has no trailing dot.
                    numTel = System.Text.RegularExpressions.Regex.Replace(numTel, @".{2}(?!$)", "$0.");
                }
            }

            return numTel;

        }
        /// <summary>
        /// Removes spaces, then for values longer than 8 keeps the first 4 and last 4 characters
        /// and replaces the rest with the same number of stars, so the length is unchanged. A
        /// 27-character value gets 19 stars and is shown as six groups of four plus a final group
        /// of three. Values of 8 or fewer are only grouped.
        /// </summary>
        private string FormatIban(string iban)
        {
            string ibanTmp = iban;
            if (ibanTmp != null && !ibanTmp.Equals(string.Empty))
            {
                ibanTmp = ibanTmp.Replace(" ", "");
                if (ibanTmp.Length > 8)
                {
                    int cut = ibanTmp.Length - 8;
                    StringBuilder builder = new StringBuilder(ibanTmp);
                    // The middle is removed, then cut stars are inserted one by one at index 4,
                    // ending up between the kept head and tail.
                    builder.Remove(4, cut);
                    for (int i = 0; i < cut; i++)
                    {
                        builder.Insert(4, "*");
                    }
                    ibanTmp = builder.ToString();
                }
                // A space follows every four characters unless they end the string, so there is no
                // trailing space.
                ibanTmp = Regex.Replace(ibanTmp, @".{4}(?!$)", "$0 ");
            }

            return ibanTmp;

        }


        //Methodes événements
        public async void Click_Back(System.Object sender, System.EventArgs e)
        {
            // An absolute route, so Shell replaces the navigation stack instead of pushing onto
            // it.
            await Shell.Current.GoToAsync("//accueil");
        }


        public async void OnTapModifierCoordonnees(object sender, EventArgs e)
        {
            // The event is logged before navigating. Returning to this page runs OnAppearing
            // again, which reloads everything shown.
            AnalyticsHelper.trackEvent("melrono-mes-informations-personnelles", "clic", "melrono-bouton-modifier-mes-coordonnees | ecran-mes-informations-personnelles");
            await Shell.Current.GoToAsync("informations_modal_coordonnees");
        }

        public async void OnTapModifierBanque(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-mes-informations-personnelles", "clic", "melrono-bouton-modifier-mes-informations-bancaires | ecran-mes-informations-personnelles");
            await Shell.Current.GoToAsync("informations_modal_banque");
        }

        public async void OnTapPartagerParrainage(object sender, EventArgs e)
        {
            // The flag is set before the system share sheet opens and is not reset anywhere in
            // this page.
            UserHelper.DisableLogOut = true;
            // Uses the backing fields directly. String.Replace with a null replacement removes the
            // placeholder, so a missing code leaves an empty spot rather than throwing.
            await Xamarin.Essentials.Share.RequestAsync(new Xamarin.Essentials.ShareTextRequest
            {
                Text = AppResources.TextePartagerParrainage.Replace("{CODEPARRAINAGE}", codeParrainage).Replace("{PRENOMPARRAIN}", nomAdherent),
                Title = "Parrainage INTÉRIALE"
            });
        }

        protected override bool OnBackButtonPressed()
        {
            // The navigation is started but not awaited. Returning true tells the platform the
            // press is handled, so the default pop does not also run.
            Shell.Current.GoToAsync("//accueil");
            return true;
        }

    }
}
