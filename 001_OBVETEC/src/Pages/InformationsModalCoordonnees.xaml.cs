/*
 * Lets the logged-in member edit a landline, a mobile, a personal email and a main postal address.
 * LoadData copies the active coordinates cached in UserHelper into bindable properties, each
 * paired with a Backup copy of the value as loaded. Each time the page appears,
 * ChargerListesDeroulantes fetches the BTQ and street-type reference lists, fills the two pickers
 * and selects the stored values. OnTapValider compares each field with its backup and builds a
 * Coordonnee only for what changed, or a deactivated one for a cleared landline. It sends these
 * one by one through ICoordonneeRestService, and a timeout on any remote call logs the user out.
 */
using OBVETEC.Entites.Coordonnee;
using OBVETEC.Entites.Exceptions;
using OBVETEC.Entites.MetaDonnee;
using OBVETEC.Entites.Personne;
using OBVETEC.Services;
using OBVETEC.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationsModalCoordonnees : ContentPage
    {

        /// <summary>
        /// Display name built in LoadData from the logged person's first and last names.
        /// </summary>
        public string NomAdherent { get; set; }
        public string AdresseNumero { get; set; }
        /// <summary>
        /// Each Backup property keeps the value LoadData read, so OnTapValider and
        /// IsAdressePostaleModified can send only the fields whose current value differs from it.
        /// </summary>
        public string AdresseNumeroBackup { get; set; }
        /// <summary>
        /// Maps a reference to its long label, starting with a blank entry so picker index 0 means
        /// none; after sorting, its key order matches the picker items.
        /// </summary>
        private IDictionary<string, string> BTQs;
        public int BtqIndex { get; set; }
        /// <summary>
        /// Starts as the typeBisVoie read from the address; IsAdressePostaleModified later replaces
        /// it with the picker label, so it can hold either a reference or a label.
        /// </summary>
        private string btq;
        private string btqBackup;
        private IDictionary<string, string> TypesVoie;
        public int TypeVoieIndex { get; set; }
        /// <summary>
        /// Same dual content as btq, for the street type: first the stored typeVoie, later the
        /// picker label.
        /// </summary>
        private string typeVoie;
        private string typeVoieBackup;
        public string AdresseVoie { get; set; }
        public string AdresseVoieBackup { get; set; }
        public string AdresseCpl2 { get; set; }
        public string AdresseCpl2Backup { get; set; }
        public string AdresseCpl3 { get; set; }
        public string AdresseCpl3Backup { get; set; }
        public string AdresseCpl5 { get; set; }
        public string AdresseCpl5Backup { get; set; }
        public string AdresseCodePostal { get; set; }
        public string AdresseCodePostalBackup { get; set; }
        public string AdresseVille { get; set; }
        public string AdresseVilleBackup { get; set; }
        public string NumFixe { get; set; }
        public string NumFixeBackup { get; set; }
        public string NumPortable { get; set; }
        public string NumPortableBackup { get; set; }
        public string AdresseEmail { get; set; }
        public string AdresseEmailBackup { get; set; }

        /// <summary>
        /// Raw domains from the last successful fetch, kept so CreateAdressePostale can map picker
        /// labels back to their references.
        /// </summary>
        private List<Domaine> domaineBTQ = new List<Domaine>();
        private List<Domaine> domaineTypesVoies = new List<Domaine>();

        public InformationsModalCoordonnees()
        {
            // The properties raise no change notification, so the binding context and LoadData
            // must run before InitializeComponent builds the bindings from the already filled
            // values.
            this.BindingContext = this;
            LoadData();
            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // The back button opens the Shell flyout instead of navigating back.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                Command = new Command(() =>
                {
                    Shell.Current.FlyoutIsPresented = true;
                })
            });
        }

        public void LoadData()
        {
            Personne userLogged = UserHelper.loggedPersonne;
            List<Coordonnee> userCoordonnees = UserHelper.loggedPersonneCoordonnee;

            // Capitalises only the first letter of the first name and lowercases the rest, e.g.
            // "jEAN" and "DUPONT" give "Jean DUPONT"; the last name is kept as is.
            NomAdherent = userLogged.prenom.ToCharArray()[0].ToString().ToUpper() + userLogged.prenom.Substring(1).ToLower() + " " + userLogged.nom;

            // Without cached coordinates every field and backup stays null, and OnTapValider then
            // treats any typed value as new.
            if (userCoordonnees != null)
            {
                foreach (Coordonnee userCoord in userCoordonnees)
                {
                    // Only active coordinates are read; if several active ones share a type, the
                    // last in the list sets the fields.
                    if (userCoord.active)
                    {
                        // A coordinate must match both its runtime class and its reference type
                        // string to fill a field.
                        if (userCoord.coordonneeMediatique is Telephone && "FIXE_PERSONNEL".Equals(userCoord.refCoordonnee.type))
                        {
                            Telephone telephone = userCoord.coordonneeMediatique as Telephone;
                            NumFixe = telephone.numero.numero;
                            NumFixeBackup = NumFixe;
                        }
                        else if (userCoord.coordonneeMediatique is Email && "EMAIL_PERSONNEL".Equals(userCoord.refCoordonnee.type))
                        {
                            Email email = userCoord.coordonneeMediatique as Email;
                            AdresseEmail = email.valeur.valeur;
                            AdresseEmailBackup = AdresseEmail;
                        }
                        else if (userCoord.coordonneeMediatique is Telephone && "PORTABLE_PERSONNEL".Equals(userCoord.refCoordonnee.type))
                        {
                            Telephone telephone = userCoord.coordonneeMediatique as Telephone;
                            NumPortable = telephone.numero.numero;
                            NumPortableBackup = NumPortable;
                        }
                        else if (userCoord.coordonneeMediatique is Adresse && "ADRESSE_PRINCIPALE".Equals(userCoord.refCoordonnee.type))
                        {
                            AdressePostale adressePostale = (userCoord.coordonneeMediatique as Adresse).adressePostale;

                            if (adressePostale != null)
                            {
                                AdresseNumero = Convert.ToString(adressePostale.numVoie);
                                AdresseNumeroBackup = this.AdresseNumero;

                                AdresseVoie = adressePostale.nomVoie;
                                AdresseVoieBackup = this.AdresseVoie;

                                AdresseCodePostal = adressePostale.codePostal;
                                AdresseCodePostalBackup = this.AdresseCodePostal;

                                AdresseVille = adressePostale.libelleAcheminement;
                                AdresseVilleBackup = this.AdresseVille;

                                AdresseCpl2 = adressePostale.cplAdr2;
                                AdresseCpl2Backup = this.AdresseCpl2;

                                AdresseCpl3 = adressePostale.cplAdr3;
                                AdresseCpl3Backup = this.AdresseCpl3;

                                AdresseCpl5 = adressePostale.cplAdr5;
                                AdresseCpl5Backup = this.AdresseCpl5;

                                // The raw typeBisVoie and typeVoie are kept here; FindBtqIndex and
                                // FindTypeVoieIndex accept either a reference or a label.
                                btq = adressePostale.typeBisVoie;
                                btqBackup = this.btq;

                                typeVoie = adressePostale.typeVoie;
                                typeVoieBackup = this.typeVoie;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Charge les données des listes déroulantes (BTQ, Types de voies)
        /// </summary>
        private async void ChargerListesDeroulantes()
        {
            // Both dictionaries are rebuilt on every appearance, each seeded with a blank key and
            // label that becomes picker item 0.
            this.BTQs = new Dictionary<string, string>
            {
                { "", "" }
            };
            this.TypesVoie = new Dictionary<string, string>
            {
                { "", "" }
            };

            IMetaDonneeRestService metaDonneeRestServices = DependencyService.Get<IMetaDonneeRestService>();
            try
            {
                // The two lists are fetched one after the other, so a failure on the first skips
                // the second and leaves the pickers as they were.
                domaineBTQ = await metaDonneeRestServices.RefreshDataBTQAsync();
                domaineTypesVoies = await metaDonneeRestServices.RefreshDataTypesVoiesAsync();
            }
            catch (TimeoutApplicationException)
            {
                // A timeout logs the user out and stops here, without touching the pickers.
                UserHelper.LogOut();
                return;
            }
            catch (Exception ex)
            {
                // Erreur de connexion ou erreur interne : l'utilisateur en est averti, les listes
                // restent vides.
                await DisplayAlert(AppResources.ErrorTitreMessageErreur, ex.Message, AppResources.OK);
                return;
            }

            foreach (Domaine domaine in domaineBTQ)
            {
                foreach (MetaDonnee meta in domaine.metaDonnees)
                {
                    // A reference found in more than one domain keeps the label of its first
                    // occurrence.
                    if (!BTQs.ContainsKey(meta.reference))
                    {
                        BTQs.Add(meta.reference, meta.libLong);
                    }
                }
            }

            foreach (Domaine domaine in domaineTypesVoies)
            {
                foreach (MetaDonnee meta in domaine.metaDonnees)
                {
                    if (!TypesVoie.ContainsKey(meta.reference))
                    {
                        TypesVoie.Add(meta.reference, meta.libLong);
                    }
                }
            }

            // Sorting by label puts the blank entry first, since the empty string orders before
            // any other; the pickers and the Find methods read keys and values by position, so
            // they rely on this order.
            BTQs = BTQs.OrderBy(x => x.Value).ToDictionary(x => x.Key, x => x.Value);
            TypesVoie = TypesVoie.OrderBy(x => x.Value).ToDictionary(x => x.Key, x => x.Value);

            // Indexes come from the sorted dictionaries, which list the same entries in the same
            // order as the picker items added below.
            this.BtqIndex = this.FindBtqIndex(this.btq);
            this.TypeVoieIndex = this.FindTypeVoieIndex(this.typeVoie);

            BtqPicker.Items.Clear();
            foreach (string meta in BTQs.Values)
            {
                BtqPicker.Items.Add(meta);
            }

            TypeVoiePicker.Items.Clear();
            foreach (string meta in TypesVoie.Values)
            {
                TypeVoiePicker.Items.Add(meta);
            }

            // Selection is applied only once the picker items exist.
            this.BtqPicker.SelectedIndex = this.BtqIndex;
            this.TypeVoiePicker.SelectedIndex = this.TypeVoieIndex;
        }

        /// <summary>
        /// Trouve l'index d'un BTQ dans la liste des BTQ en fonction du label de celui-ci
        /// </summary>
        /// <param name="BTQ">Le label du BTQ</param>
        /// <returns>L'index du BTQ</returns>
        private int FindBtqIndex(string BTQ)
        {
            // The stored value is a reference or, once saved from the picker, its label. This
            // returns 0, the blank entry, when the value is null or among neither.
            IEnumerable<string> keys = this.BTQs.Keys;
            // Example: with entries {"": "", "R1": "Alpha", "R2": "Beta"}, both "R2" and "Beta"
            // give index 2. Dictionary Values follow the same order as Keys, so position i names
            // the same entry in both.
            for (int i = 0; i < keys.Count(); i++)
            {
                if (keys.ElementAt(i).Equals(BTQ) || this.BTQs.Values.ElementAt(i).Equals(BTQ))
                {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// Trouve l'index d'un type de voie dans la liste des types de voies en fonction du label de celui-ci
        /// </summary>
        /// <param name="TypeVoie">Le label du type de voie</param>
        /// <returns>L'index du type de voie</returns>
        private int FindTypeVoieIndex(string TypeVoie)
        {
            // Same search as FindBtqIndex, over TypesVoie: a match on the reference or the label
            // gives its position, otherwise 0.
            IEnumerable<string> keys = this.TypesVoie.Keys;
            for (int i = 0; i < keys.Count(); i++)
            {
                if (keys.ElementAt(i).Equals(TypeVoie) || this.TypesVoie.Values.ElementAt(i).Equals(TypeVoie))
                {
                    return i;
                }
            }
            return 0;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Not awaited; because it runs on every appearance, the pickers are refilled and
            // reselected from btq and typeVoie, which may hold picker labels after an earlier save
            // attempt.
            this.ChargerListesDeroulantes();
        }

        /// <summary>
        /// Records the tap, then leaves for the absolute nous_ecrire route.
        /// </summary>
        public async void OnTapChangementNom(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-mes-informations-personnelles", "clic", "melrono-bouton-email-modifier-mes-coordonnees | ecran-mes-informations-personnelles");
            await Shell.Current.GoToAsync("//nous_ecrire");
        }

        /// <summary>
        /// Leaves without saving; the edited properties are not sent anywhere.
        /// </summary>
        public async void Click_Back(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-mes-informations-personnelles", "clic", "melrono-bouton-annuler-modifier-mes-coordonnees | ecran-mes-informations-personnelles");

            await Shell.Current.GoToAsync("//informations_personnelles");
        }

        public async void OnTapValider(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-mes-informations-personnelles", "clic", "melrono-bouton-valider-modifier-mes-coordonnees | ecran-mes-informations-personnelles");

            // The street type is mandatory; the blank first entry counts as no selection.
            if (this.TypeVoiePicker.SelectedItem == null || string.IsNullOrWhiteSpace(Convert.ToString(this.TypeVoiePicker.SelectedItem)))
            {
                await DisplayAlert(AppResources.ErrorTitreMessageErreur, "Le type de voie est obligatoire dans les coordonnées.", AppResources.OK);
                return;
            }

            List<Coordonnee> coordonnees = new List<Coordonnee>();
            // Landline: a non-blank value that differs from the backup is sent as a new
            // coordinate, and a now-blank field whose backup was not blank deactivates the
            // existing one. E.g. backup "0123456789" with the field "" takes the second branch.
            if (!string.IsNullOrWhiteSpace(NumFixe) && !NumFixe.Equals(NumFixeBackup))
            {
                coordonnees.Add(CreateTelephone(NumFixe, "FIXE_PERSONNEL"));
            }
            else if (string.IsNullOrWhiteSpace(NumFixe) && !string.IsNullOrWhiteSpace(NumFixeBackup))
            {
                // Dans ce cas on veut supprimer la coordonnée
                Coordonnee coordSupprimee = null;
                // A save drops the cached coordinates, so they are reloaded first.
                if (!await UserHelper.chargerInformationsPersonnelles(UserHelper.loggedPersonne.bpu))
                {
                    // If the reload fails, nothing is saved and the page stays open.
                    return;
                }
                // The last active landline in the refreshed list is the one deactivated.
                foreach (Coordonnee userCoord in UserHelper.loggedPersonneCoordonnee)
                {
                    if (userCoord.active && userCoord.coordonneeMediatique is Telephone && "FIXE_PERSONNEL".Equals(userCoord.refCoordonnee.type))
                    {
                        coordSupprimee = userCoord;
                    }
                }

                // None is left when an earlier, partly failed, save already deactivated it.
                if (coordSupprimee != null)
                {
                    (coordSupprimee.coordonneeMediatique as Telephone).numero.numero = "";
                    // The number is blanked and the coordinate marked inactive, then sent through
                    // SaveCoordonnee like any other change.
                    coordSupprimee.active = false;
                    coordonnees.Add(coordSupprimee);
                }
            }

            // Mobile and email are only sent when non-blank and changed; clearing either field
            // sends nothing for it.
            if (!string.IsNullOrWhiteSpace(NumPortable) && !NumPortable.Equals(NumPortableBackup))
            {
                coordonnees.Add(CreateTelephone(NumPortable, "PORTABLE_PERSONNEL"));
            }
            if (!string.IsNullOrWhiteSpace(AdresseEmail) && !AdresseEmail.Equals(AdresseEmailBackup))
            {
                coordonnees.Add(CreateEmail(AdresseEmail, "EMAIL_PERSONNEL"));
            }
            if (IsAdressePostaleModified())
            {
                coordonnees.Add(CreateAdressePostale());

            }

            // With nothing changed, no service is called and the user goes straight back.
            if (coordonnees.Count == 0)
            {
                // Pas de modifications à effectuer
                await Shell.Current.GoToAsync("//informations_personnelles");
                return;
            }

            IsBusy = true;
            try
            {
                ICoordonneeRestService service = DependencyService.Get<ICoordonneeRestService>();

                List<Coordonnee> saved = new List<Coordonnee>();
                bool res = true;
                // Each coordinate is saved independently: a failure marks the result false but the
                // loop goes on, so the ones before and after it may still be saved.
                foreach (Coordonnee coordonnee in coordonnees)
                {
                    try
                    {
                        // The reference type picks the endpoint: the main address goes through
                        // SaveAdressePostale, the rest through SaveCoordonnee.
                        if (coordonnee.refCoordonnee.type == "ADRESSE_PRINCIPALE")
                        {
                            saved.Add(await service.SaveAdressePostale(coordonnee));
                            // A refused address comes back null and counts as a failure.
                            if (saved[saved.Count - 1] == null)
                            {
                                res = false;
                            }
                        }
                        else
                        {
                            saved.Add(await service.SaveCoordonnee(coordonnee));
                        }
                        // The cached coordinates are cleared after each save call that returns
                        // without an exception, so the next load must fetch them again.
                        UserHelper.loggedPersonneCoordonnee = null;
                    }
                    catch (TimeoutApplicationException)
                    {
                        // A timeout logs out and stops the loop, and the remaining coordinates are
                        // not sent.
                        UserHelper.LogOut();
                        IsBusy = false;
                        return;
                    }
                    catch (Exception)
                    {
                        res = false;
                    }
                }

                IsBusy = false;
                // Only a fully successful run confirms and navigates back; otherwise the page
                // stays open with its edited values.
                if (res)
                {
                    await DisplayAlert(AppResources.RetourTitreMessageOkModifierCoordonnee, AppResources.RetourMessageOkModifierCoordonnee, AppResources.OK);
                    await Shell.Current.GoToAsync("//informations_personnelles");
                }
                else
                {
                    await DisplayAlert(AppResources.ErrorTitreMessageErreur, "Une erreur est survenue lors de la modification.", AppResources.OK);
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                await DisplayAlert(AppResources.ErrorTitreMessageErreur, ex.Message, AppResources.OK);
            }
        }

        private Coordonnee CreateEmail(string adresseEmail, string usage)
        {
            Coordonnee coordonnee = new Coordonnee();
            coordonnee.refCoordonnee = new RefCoordonnee();
            coordonnee.refCoordonnee.bpu = UserHelper.loggedPersonne.bpu;
            coordonnee.refCoordonnee.type = usage;
            Email email = new Email();
            email.qualite = 0;
            email.valeur = new AdresseEmail();
            email.valeur.valeur = adresseEmail.Replace(" ", "");
            coordonnee.coordonneeMediatique = email;
            return coordonnee;
        }

        private Coordonnee CreateTelephone(string numero, string usage)
        {
            Coordonnee coordonnee = new Coordonnee();
            coordonnee.refCoordonnee = new RefCoordonnee();
            coordonnee.refCoordonnee.bpu = UserHelper.loggedPersonne.bpu;
            coordonnee.refCoordonnee.type = usage;
            Telephone telephone = new Telephone();
            telephone.qualite = 0;
            telephone.numero = new NumeroTelephone();

            string num = numero.Replace(" ", "");
            // Spaces are removed first, then a ten-digit number with a leading 0 becomes
            // international: "01 23 45 67 89" gives "0123456789", then "+33123456789". Any other
            // form, such as one already starting with +33, is sent as typed without its spaces.
            if (num.Length == 10 && num.StartsWith("0"))
            {
                num = "+33" + num.Substring(1);
            }

            telephone.numero.numero = num;
            coordonnee.coordonneeMediatique = telephone;
            return coordonnee;
        }

        /// <summary>
        /// Vérifie si les informations de l'adresse postale ont changées
        /// </summary>
        /// <returns>True si modifiées sinon false</returns>
        private bool IsAdressePostaleModified()
        {
            // Besides comparing, this copies the picker labels into typeVoie and btq; choosing the
            // blank entry leaves the previous value in place. Since the backups may hold
            // references, a label different from the stored text counts as a change.
            if (this.TypeVoiePicker.SelectedItem != null)
            {
                string selectedItem = Convert.ToString(this.TypeVoiePicker.SelectedItem);
                if (!string.IsNullOrWhiteSpace(selectedItem))
                {
                    this.typeVoie = selectedItem;
                }
            }
            if (this.BtqPicker.SelectedItem != null)
            {
                string selectedItem = Convert.ToString(this.BtqPicker.SelectedItem);
                if (!string.IsNullOrWhiteSpace(selectedItem))
                {
                    this.btq = selectedItem;
                }
            }
            // Object.Equals treats two nulls as equal but null and "" as different, so clearing a
            // field that was null at load reports no change.
            return !Object.Equals(btqBackup, btq) || !Object.Equals(typeVoieBackup, typeVoie) ||
                !Object.Equals(AdresseNumeroBackup, AdresseNumero) || !Object.Equals(AdresseVoieBackup, AdresseVoie) ||
                !Object.Equals(AdresseCodePostalBackup, AdresseCodePostal) || !Object.Equals(AdresseVilleBackup, AdresseVille) ||
                !Object.Equals(AdresseCpl2Backup, AdresseCpl2) || !Object.Equals(AdresseCpl3Backup, AdresseCpl3) || !Object.Equals(AdresseCpl5Backup, AdresseCpl5);
        }

        /// <summary>
        /// Crée la coordonnée de l'adresse postale
        /// </summary>
        /// <returns>La coordonnée créée</returns>
        private Coordonnee CreateAdressePostale()
        {
            Coordonnee coordonnee = new Coordonnee();
            coordonnee.refCoordonnee = new RefCoordonnee();
            coordonnee.refCoordonnee.bpu = UserHelper.loggedPersonne.bpu;
            coordonnee.refCoordonnee.type = "ADRESSE_PRINCIPALE";
            Adresse adresse = new Adresse();

            adresse.codePays = "FR";
            adresse.adressePostale = new AdressePostale();
            // Spaces are removed from the postal code and the city is trimmed; null fields become
            // empty strings.
            adresse.adressePostale.codePostal = (this.AdresseCodePostal ?? "").Replace(" ", "");
            adresse.adressePostale.libelleAcheminement = (this.AdresseVille ?? "").Trim();

            int numeroVoie;
            // A number that does not parse gives 0, e.g. "12b" or an empty field.
            int.TryParse((AdresseNumero ?? "").Trim(), out numeroVoie);

            adresse.adressePostale.numVoie = numeroVoie;

            adresse.adressePostale.nomVoie = (this.AdresseVoie ?? "").Trim();

            // The pickers supply labels, which go into typeVoie and typeBisVoie as they are; only
            // ligne4 uses the references.
            if (this.TypeVoiePicker.SelectedItem != null)
            {
                string selectedItem = Convert.ToString(this.TypeVoiePicker.SelectedItem);
                if (!string.IsNullOrWhiteSpace(selectedItem))
                {
                    adresse.adressePostale.typeVoie = selectedItem;
                }
            }
            if (this.BtqPicker.SelectedItem != null)
            {
                string selectedItem = Convert.ToString(this.BtqPicker.SelectedItem);
                if (!string.IsNullOrWhiteSpace(selectedItem))
                {
                    adresse.adressePostale.typeBisVoie = selectedItem;
                }
            }

            adresse.adressePostale.cplAdr2 = this.AdresseCpl2;
            adresse.adressePostale.cplAdr3 = this.AdresseCpl3;
            adresse.adressePostale.cplAdr5 = this.AdresseCpl5;

            adresse.ligne2 = this.AdresseCpl2;
            adresse.ligne3 = this.AdresseCpl3;
            // ligne4 is built as number, BTQ reference, street-type reference, then street name,
            // each separated by a space. E.g. numVoie 12, a BTQ label whose reference is R1, a
            // type label whose reference is R2 and street name "Grande" give "12 R1 R2 Grande".
            adresse.ligne4 = adresse.adressePostale.numVoie.ToString() + " ";
            adresse.ligne5 = this.AdresseCpl5;

            if (!string.IsNullOrEmpty(adresse.adressePostale.typeBisVoie))
            {
                foreach (Domaine d in this.domaineBTQ)
                {
                    foreach (MetaDonnee m in d.metaDonnees)
                    {
                        // Every metadata entry in every domain whose label matches adds its
                        // reference, so a label repeated across domains would add more than one
                        // reference.
                        if (m.libLong.Equals(adresse.adressePostale.typeBisVoie))
                        {
                            adresse.ligne4 += m.reference + " ";
                        }
                    }
                }
            }

            if (!string.IsNullOrEmpty(adresse.adressePostale.typeVoie))
            {
                foreach (Domaine d in this.domaineTypesVoies)
                {
                    foreach (MetaDonnee m in d.metaDonnees)
                    {
                        if (m.libLong.Equals(adresse.adressePostale.typeVoie))
                        {
                            adresse.ligne4 += m.reference + " ";
                        }
                    }
                }
            }
            adresse.ligne4 += adresse.adressePostale.nomVoie;
            // ligne6 joins the cleaned postal code and city with one space.
            adresse.ligne6 = adresse.adressePostale.codePostal + " " + adresse.adressePostale.libelleAcheminement;

            // The address is always sent as a non-mutation, with empty employer and mutation
            // department.
            coordonnee.mutationProfessionnelle = false;
            coordonnee.employeur = "";
            coordonnee.departementMutation = "";
            coordonnee.coordonneeMediatique = adresse;
            return coordonnee;
        }
    }
}
