/*
 * Runs a form page where the user picks a domain, a document type and a beneficiary, attaches one
 * photo or file, and posts it as a one-document pli through IWebTransfertRestService. The
 * constructor fills two lookup dictionaries and makes the page its own binding context. It then
 * builds the view tree in code, starts loading beneficiaries asynchronously, and selects the first
 * domain through ReInit. Choosing a domain refills the type list from DictionnaryToDisplay. At
 * send time the chosen type text, or the domain text for the three typeless domains, is turned
 * into an ID through DictionnaryTypeDocument. Attachment state lives in the IsPj* flags,
 * fileToSend, Picture1 and TitreFile1, which the camera, file-picker and remove handlers set
 * together and the bound controls read.
 */
using System;
using System.IO;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using OBVETEC.Entites;
using OBVETEC.Entites.Personne;
using Xamarin.Essentials;
using OBVETEC.Tools;
using OBVETEC.Services.ViewServices;
using OBVETEC.Services;
using OBVETEC.Entites.Exceptions;
using System.Linq;
using OBVETEC.Entites.Contrat;
using OBVETEC.Control;
using OBVETEC.Converters;

namespace OBVETEC.Pages
{
    public partial class TransmettreDocumentPage : ContentPage
    {
        #region Variable
        /// <summary>
        /// Backing list for the beneficiary picker; loadBeneficiaires replaces it as a whole, so
        /// the setter raises the change for the ItemsSource binding.
        /// </summary>
        ObservableCollection<Personne> beneficiaires;
        public ObservableCollection<Personne> Beneficiaires
        {
            get
            {
                return beneficiaires;
            }
            set
            {
                beneficiaires = value;
                OnPropertyChanged("Beneficiaires");
            }
        }
        /// <summary>
        /// Holds the keys of DictionnaryToDisplay; ReInit selects its first item, which is the
        /// placeholder domain added first by GetDictionnaryToDisplay.
        /// </summary>
        ObservableCollection<string> listDomaines;
        public ObservableCollection<string> ListDomaines
        {
            get
            {
                return listDomaines;
            }
            set
            {
                listDomaines = value;
                OnPropertyChanged("ListDomaines");
            }
        }

        ObservableCollection<string> listTypeDocument;
        public ObservableCollection<string> ListTypeDocument
        {
            get
            {
                return listTypeDocument;
            }
            set
            {
                // The setter also raises HasTypeDocument because that value is computed from this
                // list, and the type label and picker take their visibility from it.
                listTypeDocument = value;
                OnPropertyChanged("ListTypeDocument");
                OnPropertyChanged("HasTypeDocument");
            }
        }

        /// <summary>
        /// False for a domain mapped to an empty list ("Assurance emprunteur", "Forfait sport",
        /// "Autre domaine"), which hides the type picker; the placeholder domain maps to a one-item
        /// list, so it gives true.
        /// </summary>
        public bool HasTypeDocument
        {
            get
            {
                return ListTypeDocument != null && ListTypeDocument.Count != 0;
            }
        }

        /// <summary>
        /// Filled through the two-way SelectedItem binding of pickerAyantDroit; Button_Valider
        /// reads this field directly for the name, first name and bpu it sends.
        /// </summary>
        Personne selectedAyantDroit;

        public Personne SelectedAyantDroit {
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
        /// Shows the camera/folder choice row; Button_Pj1_Clicked sets it, and choosing or removing
        /// an attachment clears it.
        /// </summary>
        private bool selectWherePicture1;

        public bool SelectWherePicture1
        {
            get
            {
                return selectWherePicture1;
            }
            set
            {
                selectWherePicture1 = value;
                OnPropertyChanged("SelectWherePicture1");
            }
        }

        /// <summary>
        /// Shows the "attach a file" field; it is false while the source choice is open and while
        /// an attachment is held.
        /// </summary>
        private bool isPjSelectable;

        public bool IsPjSelectable
        {
            get
            {
                return isPjSelectable;
            }
            set
            {
                isPjSelectable = value;
                OnPropertyChanged("IsPjSelectable");
            }
        }

        /// <summary>
        /// Set together with IsPjSelectedPDF so that at most one of the two is true; they pick
        /// which preview shows and are the check Button_Valider uses for a present attachment.
        /// </summary>
        private bool isPjSelectedImage;

        public bool IsPjSelectedImage
        {
            get
            {
                return isPjSelectedImage;
            }
            set
            {
                isPjSelectedImage = value;
                OnPropertyChanged("IsPjSelectedImage");
            }
        }

        private bool isPjSelectedPDF;

        public bool IsPjSelectedPDF
        {
            get
            {
                return isPjSelectedPDF;
            }
            set
            {
                isPjSelectedPDF = value;
                OnPropertyChanged("IsPjSelectedPDF");
            }
        }

        private bool isPjSelected;

        /// <summary>
        /// The setter also raises NotShowImageResult1, which is computed from this value and drives
        /// the camera and folder icons.
        /// </summary>
        public bool IsPjSelected
        {
            get
            {
                return isPjSelected;
            }
            set
            {
                isPjSelected = value;
                OnPropertyChanged("IsPjSelected");
                OnPropertyChanged("NotShowImageResult1");
            }
        }

        /// <summary>
        /// Les icônes appareil photo et dossier ne s'affichent que sans pièce jointe.
        /// </summary>
        public bool NotShowImageResult1
        {
            get { return !IsPjSelected; }
        }

        /// <summary>
        /// Le type de document se choisit une fois un domaine choisi.
        /// </summary>
        public bool IsDomaineSelected
        {
            // The placeholder text is compared with the picker's object item through
            // string.Equals(object), so any other domain, including one with no types, counts as
            // selected.
            get { return pickerDomaines?.SelectedItem != null && !AppResources.TransmettreDocumentPageDomaineDefaut.Equals(pickerDomaines.SelectedItem); }
        }

        /// <summary>
        /// Each type list except the empty ones starts with the placeholder type, so preselecting
        /// index 0 leaves a choice that validation rejects.
        /// </summary>
        Dictionary<string, List<string>> DictionnaryToDisplay; // DOMAINE -> TYPE
        Dictionary<string, string> DictionnaryTypeDocument; // TYPE -> ID
        /// <summary>
        /// The file handed to PostPliGed; the file picker or the camera replaces it, while
        /// Button_Valider decides that an attachment exists from the IsPj* flags, not from this
        /// field.
        /// </summary>
        FileResult fileToSend =null;
        public bool IsTransmissionJustificatifIndisponible
        {
            get { return IncidentHelper.Transmission_Justificatif; }
        }
        #endregion
        #region Constructeur
        /// <summary>
        /// Order matters here: the dictionaries must exist before ListDomaines is built from them.
        /// InitializeComponent must run before loadBeneficiaires and ReInit, because both use
        /// picker fields that are null until then. ListDomaines must be set before ReInit indexes
        /// it. loadBeneficiaires is async void, so the constructor goes on once it reaches its
        /// first await.
        /// </summary>
        public TransmettreDocumentPage()
        {
            DictionnaryToDisplay = GetDictionnaryToDisplay();
            DictionnaryTypeDocument = GetDictionnaryTypeDocument();
            SelectWherePicture1 = false;

            Beneficiaires = new ObservableCollection<Personne>();
            BindingContext = this;
            IsPjSelectable = true;
            IsPjSelected = false;
            IsPjSelectedImage = false;
            IsPjSelectedPDF = false;
            fileToSend = null;
            NavigationPage.SetHasNavigationBar(this, false);
            // The back button opens the Shell flyout instead of popping the page.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior { Command = new Command(() => { Shell.Current.FlyoutIsPresented = true; }) });
            InitializeComponent();
            loadBeneficiaires();
            ListDomaines = new ObservableCollection<string>(DictionnaryToDisplay.Keys);
            ReInit();
        }

        /// <summary>
        /// Brings the form back to its start state after construction or a successful send. Moving
        /// the domain picker to index 0 raises pickerDomaines_SelectedIndexChanged, which reloads
        /// the placeholder type list. An attachment is then cleared through the same handler as the
        /// delete icon.
        /// </summary>
        private void ReInit() {
            pickerDomaines.SelectedIndex = 0;
            pickerDomaines.SelectedItem = ListDomaines[0];
            if (IsPjSelected)
            {
                PieceJointes1_Remove(null, null);
            }
        }

        #endregion

        #region Chargement des beneficiaires
        /// <summary>
        /// Builds the beneficiary list keyed by rank, with the logged-in person fixed at "01", then
        /// walks every beneficiary of every guarantee of every contract. It keeps the first person
        /// met for each unused rank and bpu. It skips anyone not yet valid, whose validity ended
        /// more than six months ago, or who has an end-of-registration date. A timeout at any fetch
        /// logs out and leaves Beneficiaires as the empty collection set in the constructor.
        /// </summary>
        async void loadBeneficiaires()
        {
            IsBusy = true;
            Dictionary<string, Personne> personnesParRang = new Dictionary<string, Personne>();
            personnesParRang.Add("01", UserHelper.loggedPersonne);
            List<string> bpuTraitees = new List<string>();
            // Seeding the bpu list with the logged-in person stops them being added a second time
            // under another rank.
            bpuTraitees.Add(UserHelper.loggedPersonne.bpu);
            IPersonneRestService servicePersonne = DependencyService.Get<IPersonneRestService>();

            foreach (Contrat contrat in UserHelper.Contrats)
            {
                foreach (Garantie garantie in contrat.garanties)
                {
                    if (garantie.beneficiaires != null)
                    {
                        foreach (Beneficiaire b in garantie.beneficiaires)
                        {
                            // The ContainsKey test also guards the Add further down, which would
                            // throw on a repeated rank. A bpu is recorded only after a successful
                            // fetch, so a null result lets the same bpu be tried again under a
                            // later guarantee.
                            if ((!bpuTraitees.Contains(b.bpuPersonne)) && (!personnesParRang.ContainsKey(b.rangAdherent)))
                            {
                                if (b.dtDebValid != null)
                                {
                                    DateTime now = DateTime.Now;
                                    DateTime? dtStart = DateHelper.createDateTime(DateHelper.getDateFormat(b.dtDebValid));
                                    // With a null parsed date the lifted comparison is false, so
                                    // an unparsable start date does not exclude the beneficiary;
                                    // the end-date test below behaves the same way.
                                    if (now < dtStart)
                                    {
                                        continue;
                                    }
                                }

                                if (b.dtFinValid != null)
                                {
                                    // The end date is compared with a point six months back. A
                                    // beneficiary is skipped when their validity ended before then,
                                    // so one still covered, or covered until recently, is kept.
                                    DateTime now = DateTime.Now.AddMonths(-6);
                                    DateTime? dtEnd = DateHelper.createDateTime(DateHelper.getDateFormat(b.dtFinValid));
                                    if (now > dtEnd)
                                    {
                                        continue;
                                    }
                                }
                                if (b.dtFinEnregistrement == null)
                                {
                                    try
                                    {
                                        // Awaited inside the loops, so people are fetched one at a
                                        // time, in contract and guarantee order.
                                        Personne p = await servicePersonne.consulterPersonne(b.bpuPersonne);

                                        if (p != null)
                                        {
                                            p.Clean();
                                            personnesParRang.Add(b.rangAdherent, p);
                                            bpuTraitees.Add(b.bpuPersonne);
                                        }
                                    }
                                    catch(TimeoutApplicationException tae)
                                    {
                                        OBVETEC.Tools.UserHelper.LogOut();
                                        IsBusy = false;
                                        return;
                                    }                                       
                                }                                    
                            }
                        }
                    }
                }
            }

            // Ordering by the rank string puts two-digit ranks in numeric order, for example "03",
            // "01", "02" become "01", "02", "03", so the logged-in person comes first.
            var items = from item in personnesParRang.OrderBy(item => item.Key) select item;

            ObservableCollection<OBVETEC.Entites.Personne.Personne> personnes = new ObservableCollection<OBVETEC.Entites.Personne.Personne>();

            foreach (var item in items)
            {
                personnes.Add(item.Value);
            }

            Beneficiaires = personnes;

            // "01" is always present by this point, so the first item is the logged-in person
            // unless another rank sorts before it. Setting SelectedItem updates SelectedAyantDroit
            // through its binding.
            if (Beneficiaires.Count != 0)
            {
                pickerAyantDroit.SelectedIndex = 0;
                pickerAyantDroit.SelectedItem = Beneficiaires[0];
            }

            IsBusy = false;
        }
        #endregion
        #region Event
        /// <summary>
        /// Raises IsDomaineSelected first so that the type picker's IsEnabled binding follows the
        /// new domain. Every item of ListDomaines is a key of DictionnaryToDisplay, so the lookup
        /// finds a list. For example, "Forfait sport" gives an empty list, HasTypeDocument turns
        /// false, the type picker hides and nothing is preselected.
        /// </summary>
        private void pickerDomaines_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("IsDomaineSelected");
            string domaineSelected = pickerDomaines.SelectedItem.ToString();
            // The tracking label is the lowercased domain with spaces turned into hyphens, so
            // "Remboursement Santé" becomes "remboursement-santé".
            AnalyticsHelper.trackEvent("melrono-transmettre-un-justificatif", "clic", "melrono-liste-deroulante-domaine-" + domaineSelected.ToLower().Replace(" ", "-") + " | ecran-transmettre-un-justificatif");

            HttpHelper.SendLogAsync("domaine choisi " + domaineSelected.ToLower().Replace(" ", "-"));
            ListTypeDocument = new ObservableCollection<string>(DictionnaryToDisplay[domaineSelected]);
            if (HasTypeDocument)
            {
                // Preselects the placeholder type so the user must choose a real type before
                // Button_Valider accepts the form.
                pickerTypeDocument.SelectedIndex = 0;
                pickerTypeDocument.SelectedItem = ListTypeDocument[0];
            }
        }

        private void pickerTypeDocument_SelectedIndexChanged(object sender, EventArgs e) 
        {
            // Replacing the list of types raises the event with nothing selected.
            if (pickerTypeDocument.SelectedItem == null) return;

            string docSelected = pickerTypeDocument.SelectedItem.ToString();
            AnalyticsHelper.trackEvent("melrono-transmettre-un-justificatif", "clic", "melrono-liste-deroulante-domaine-" + docSelected.ToLower().Replace(" ", "-") + " | ecran-transmettre-un-justificatif");
            HttpHelper.SendLogAsync("type de document choisi " + docSelected.ToLower().Replace(" ", "-"));


            // Within the contract-update domain, the bank-details and change-of-offer types always
            // concern the member. The picker is therefore set to the logged-in person and locked.
            // Any other type selected here unlocks it again.
            if (pickerDomaines.SelectedItem.ToString().Equals("Mise à jour de votre contrat"))
            {
                if ("RIB/RIP/IBAN".Equals(docSelected) || "Formulaire de changement d’offre".Equals(docSelected))
                {
                    //On prend par default "Moi"
                    pickerAyantDroit.SelectedItem = UserHelper.loggedPersonne;
                    // The logged-in person object itself was put in Beneficiaires at rank "01", so
                    // selecting it by reference matches an item of the picker.
                    pickerAyantDroit.IsEnabled = false;
                    return;
                }

            }
            pickerAyantDroit.IsEnabled = true;
            
        }
        /// <summary>
        /// Only sends tracking and a log line; the chosen person reaches SelectedAyantDroit through
        /// the picker binding, not through this handler.
        /// </summary>
        private void pickerBeneficiaire_SelectedIndexChanged(object sender, EventArgs e)
        {
            string benef = pickerAyantDroit.SelectedItem.ToString();
            AnalyticsHelper.trackEvent("melrono-transmettre-un-justificatif", "clic", "melrono-liste-deroulante-domaine-" + benef.ToLower().Replace(" ", "-") + " | ecran-transmettre-un-justificatif");
            HttpHelper.SendLogAsync("beneficiaire choisi " + benef.ToLower().Replace(" ", "-"));
        }

        /// <summary>
        /// The absolute route "//accueil" replaces the Shell navigation stack instead of going back
        /// one page.
        /// </summary>
        private async void Button_Retour_Clicked(object sender, EventArgs e)
		{
            AnalyticsHelper.trackEvent("melrono-transmettre-un-justificatif", "clic", "melrono-bouton-annuler | ecran-transmettre-un-justificatif");
            await Shell.Current.GoToAsync("//accueil");
        }

        /// <summary>
        /// Checks the form in a fixed order: domain, then type, then attachment; each failed check
        /// shows an alert and returns before anything is sent. It then builds a pli holding one
        /// document with three metadata entries and posts it together with fileToSend. It shows
        /// success or failure, and resets the form only on success, so a failed send keeps the
        /// user's choices for a retry.
        /// </summary>
        private async void Button_Valider_Clicked(object sender, EventArgs e)
        {
            if (AppResources.TransmettreDocumentPageDomaineDefaut.Equals(pickerDomaines.SelectedItem))
            {
                IsBusy = false;
                await this.DisplayAlert("Erreur", "Merci de saisir un domaine.", AppResources.OK);
                HttpHelper.SendLogAsync("bouton valider - domaine absent");
                return;
            }

            // A missing type counts only for domains that have types: "Remboursement Santé" with
            // the placeholder still selected is rejected, while "Forfait sport" has an empty list
            // and a null item, which never equals the placeholder.
            if (AppResources.TransmettreDocumentPageTypeDefaut.Equals(pickerTypeDocument.SelectedItem)
                &&  (       (!("Forfait sport".Equals(pickerDomaines.SelectedItem))) 
                            && (!("Assurance emprunteur".Equals(pickerDomaines.SelectedItem)))
                            && (!("Autre domaine".Equals(pickerDomaines.SelectedItem)))
                    )
               )
            {
                IsBusy = false;
                await this.DisplayAlert("Erreur", "Merci de saisir un type de document.", AppResources.OK);
                HttpHelper.SendLogAsync("bouton valider - type de document absent");
                return;
            }
            // Checks the flags rather than fileToSend, because the file-picker and camera handlers
            // set both together.
            if (!IsPjSelectedPDF && !IsPjSelectedImage)
            {
                await this.DisplayAlert(AppResources.ErrorTitreMessageErreur, AppResources.TransmettreDocumentPagePJAbsente, AppResources.OK);
                HttpHelper.SendLogAsync("bouton valider - piece jointe absente");
                return;
            }

            AnalyticsHelper.trackEvent("melrono-transmettre-un-justificatif", "clic", "melrono-bouton-valider | ecran-transmettre-un-justificatif");
            HttpHelper.SendLogAsync("bouton valider - pas d'erreur");
            IsBusy = true;

            PliGedOE pliGed = new PliGedOE();
            List<DocumentGedOE> listDoc = new List<DocumentGedOE>();
            DocumentGedOE toSend = new DocumentGedOE();
            List<MetaDonneeDocumentOE> metaDatasToSend = new List<MetaDonneeDocumentOE>();

            // The document carries the chosen person's last name and first name plus a fixed
            // comment.
            MetaDonneeDocumentOE metaData = new MetaDonneeDocumentOE();
            metaData.cle = "PERS_NOM";
            metaData.valeur = selectedAyantDroit.nom;

            metaDatasToSend.Add(metaData);

            MetaDonneeDocumentOE metaData2 = new MetaDonneeDocumentOE();
            metaData2.cle = "PERS_PRENOM";
            metaData2.valeur = selectedAyantDroit.prenom;
            metaDatasToSend.Add(metaData2);


            MetaDonneeDocumentOE metaData3 = new MetaDonneeDocumentOE();
            metaData3.cle = "DOC_COMMENTAIRE";
            metaData3.valeur = "WebTransfert Appmobile OBVETEC";
            metaDatasToSend.Add(metaData3);

            toSend.metaDonneesDocument = metaDatasToSend;
            // The picker gives the picked file's name and the camera gives "photo_1.png"; the
            // fallback adds an extension matching the attachment kind, for example
            // "document_1.pdf".
            toSend.nomFichier = TitreFile1;
            if (toSend.nomFichier == null)
            {
                toSend.nomFichier = "document_1";
                if (IsPjSelectedPDF)
                {
                    toSend.nomFichier += ".pdf";
                }
                else
                {
                    toSend.nomFichier += ".png";
                }
            }
            toSend.bpu = selectedAyantDroit.bpu;
            // Only two content types are sent: every attachment that is not a PDF is labelled PNG.
            toSend.contentType = IsPjSelectedPDF ? "PDF" : "PNG";
            // The three typeless domains have their own names as keys in DictionnaryTypeDocument;
            // every other domain uses the chosen type text, for example "Prestation dentaire"
            // becomes "OBVETEC_WT_SDEN_FACTURE". The placeholder type is never looked up because
            // validation has already returned.
            if ("Assurance emprunteur".Equals(pickerDomaines.SelectedItem) || "Autre domaine".Equals(pickerDomaines.SelectedItem) || "Forfait sport".Equals(pickerDomaines.SelectedItem))
            {
                toSend.typeDocument = DictionnaryTypeDocument[pickerDomaines.SelectedItem.ToString()];
            }
            else
            {
                toSend.typeDocument = DictionnaryTypeDocument[pickerTypeDocument.SelectedItem.ToString()];
            }            
            listDoc.Add(toSend);

            pliGed.documents = listDoc;
            pliGed.bpu = selectedAyantDroit.bpu;
            // A new GUID is generated on each press, so each send gets its own deposit flow
            // identifier.
            pliGed.idFluxDepot = Guid.NewGuid().ToString();
            pliGed.numeroAdherent = UserHelper.numAdherent;
            pliGed.source = "WEBTRANSF";
            pliGed.typeStatutPersonnePrincipale = "ADHERENT";

            // result chooses between the success and failure messages, and tooBig swaps in the
            // size message on failure.
            bool result = false;
            bool tooBig = false;

            try
            {
                HttpHelper.SendLogAsync("bouton valider - envoi vers le webservice - bpu : " + selectedAyantDroit.bpu + " - fichier : "+ toSend.nomFichier);
                result = await (DependencyService.Get<OBVETEC.Services.IWebTransfertRestService>().PostPliGed(pliGed, fileToSend));
                HttpHelper.SendLogAsync("bouton valider - envoi vers le webservice fini");
            }
            catch (TimeoutApplicationException tae)
            {
                // A timeout ends the session at once: no result alert is shown and the form is not
                // reset.
                IsBusy = false;
                HttpHelper.SendLogAsync("bouton valider - timeout detecte");
                UserHelper.LogOut();
                return;
            }
            catch (RequestTooBigException rte)
            {
                IsBusy = false;
                HttpHelper.SendLogAsync("bouton valider - timeout detecte");

                // A rejected size is reported with its own message instead of the generic failure
                // text.
                result = false;
                tooBig = true;
            }
            catch (Exception e2)
            {
                // Any other exception appears to the user only as the generic failure; its message
                // goes to the log.
                IsBusy = false;
                HttpHelper.SendLogAsync("bouton valider - erreur remontee " + e2.Message);
                result = false;
            }


            IsBusy = false;

            string titre = AppResources.TransmettreDocumentPageEnvoiSuccesTitre;
            string message = AppResources.TransmettreDocumentPageEnvoiSuccesMessage;
            if (!result)
            {
                titre = AppResources.TransmettreDocumentPageEnvoiEchecTitre;
                message = AppResources.TransmettreDocumentPageEnvoiEchecMessage;
                if (tooBig)
                {
                    message = AppResources.ErreurRequeteTropVolumineuse;
                }
            }
            await this.DisplayAlert(titre, message, AppResources.OK);
            if (result) {
                ReInit();
            }
        }

        #endregion

        #region Binding

        #region Piece jointe 1
        /// <summary>
        /// The setter skips equal values, so setting the same result twice raises no change;
        /// ImgResult1 binds to Picture1.Picture.
        /// </summary>
        CameraResult picture1;
        public CameraResult Picture1
        {
            get
            {
                return picture1;
            }
            set
            {
                if (Equals(value, picture1))
                {
                    return;
                }

                picture1 = value;
                OnPropertyChanged("Picture1");
            }
        }

        string titreFile1;

        /// <summary>
        /// Used by Button_Valider as the sent file name; PieceJointes1_Remove leaves it unchanged.
        /// </summary>
        public string TitreFile1
        {
            get
            {
                return titreFile1;
            }
            set
            {
                titreFile1 = value;
                OnPropertyChanged("TitreFile1");
            }
        }


        /// <summary>
        /// Swaps the attach field for the camera/folder choice row; no attachment state changes
        /// until one of the two sources returns.
        /// </summary>
        private void Button_Pj1_Clicked(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-transmettre-un-justificatif", "clic", "melrono-bouton-piece-jointe | ecran-transmettre-un-justificatif");

            IsPjSelectable = false;
            SelectWherePicture1 = true;
        }

        /// <summary>
        /// Lets the user pick one JPEG, PNG or PDF, rejects files over MAX_FILE_SIZE, and reads the
        /// file once. A PDF goes to pdfWebView as Base64 and an image goes into Picture1 as a
        /// stream source, after which all attachment flags are set in one place. A cancelled pick,
        /// an oversized file or a thrown error leaves the earlier attachment state as it was.
        /// </summary>
        private async void PieceJointesLib1_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Automatic logout is held off while the system picker is open. It is restored
                // right after the picker returns, before any check, or when the picker throws.
                OBVETEC.Tools.UserHelper.DisableLogOut = true;

                // The accepted types are given per platform: uniform type identifiers on iOS and
                // MIME types on Android.
                var fileTypes = new FilePickerFileType(
                new Dictionary<DevicePlatform, IEnumerable<string>>
                {
                    { DevicePlatform.iOS, new[] { "public.jpeg", "public.jpeg-2000", "public.png", "com.adobe.pdf" } },
                    { DevicePlatform.Android, new[] { "image/jpeg", "image/jpg", "image/png", "application/pdf" } },
                });

                var result = await FilePicker.PickAsync(new PickOptions
                {
                    FileTypes = fileTypes,
                });
                OBVETEC.Tools.UserHelper.DisableLogOut = false;
                if (result == null)
                {
                    return;
                }
                // The size is read from the file on disk; MAX_FILE_SIZE is 5 × 1024 × 1024 =
                // 5242880 bytes, so a 5242880-byte file is accepted and a 5242881-byte one is
                // refused.
                if (new FileInfo(result.FullPath).Length > MAX_FILE_SIZE) {
                    await this.DisplayAlert(AppResources.TransmettreDocumentPageTailleErreurTitre, AppResources.TransmettreDocumentPageTailleErreurLibelle, AppResources.OK);
                    return;
                }
                // Recorded before the stream is opened, so it is the picked file, not the preview
                // stream, that PostPliGed receives.
                fileToSend = result;
                var stream = await result.OpenReadAsync();
                if (stream != null)
                {
                    // A file is treated as PDF when its name ends with "pdf", in any case. Every
                    // other accepted file goes down the image path.
                    if (result.FileName.EndsWith("pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        string pdfBase64 = null;
                        using (var ms = new MemoryStream())
                        {
                            // The whole PDF is copied into memory to build the Base64 string for
                            // the web view, and the source stream is disposed once copied.
                            stream.CopyTo(ms);
                            stream.Dispose();
                            pdfBase64 = System.Convert.ToBase64String(ms.ToArray());
                        }
                        if (pdfBase64 != null)
                        {
                            pdfWebView.PdfBase64 = pdfBase64;
                        }
                    }
                    else
                    {
                        Image image = new Image();
                        // The image source lambda hands back the same open stream each time it is
                        // asked, and the stream is not disposed here.
                        image.Source = ImageSource.FromStream(() => stream);
                        image.BackgroundColor = Color.Gray;
                        
                        Picture1 = new CameraResult() {  Picture = image.Source };
                    }

                    TitreFile1 = result.FileName;
                    IsPjSelected = true;
                    // Both flags come from the same case-insensitive "pdf" suffix test as the
                    // branch above, so exactly one of them is true.
                    IsPjSelectedImage = !result.FileName.EndsWith("pdf", StringComparison.OrdinalIgnoreCase);
                    IsPjSelectedPDF = result.FileName.EndsWith("pdf", StringComparison.OrdinalIgnoreCase);
                    IsPjSelectable = false;
                    SelectWherePicture1 = false;

                }
            }
            catch (Exception exception)
            {
                OBVETEC.Tools.UserHelper.DisableLogOut = false;
                // Permission failures get their own message; any other exception is shown as it
                // is. The attachment state is left unchanged.
                if (exception is PermissionException)
                {
                    await this.DisplayAlert(AppResources.TransmettreDocumentPagePermissionErreurTitre, AppResources.TransmettreDocumentPagePermissionErreurLibelle, AppResources.OK);
                }
                else
                {
                    await this.DisplayAlert(AppResources.ErrorTitreMessageErreur, exception.Message, AppResources.OK);
                }
            }
            
        }

        /// <summary>
        /// Takes a photo after camera permission is granted, with automatic logout held off while
        /// the camera is open. When the provider is missing or the user cancels, nothing changes. A
        /// returned photo sets the same attachment fields as the file picker, always as an image.
        /// </summary>
        private async void PieceJointes1_Tapped(object sender, EventArgs e)
        {

            PermissionStatus permissionCamera = await DependencyService.Get<ICheckPermission>().CheckAndRequestCameraPermission();
            if (permissionCamera.Equals(PermissionStatus.Granted))
            {
                ICameraProvider cameraProvider = DependencyService.Get<ICameraProvider>();
                if (cameraProvider != null)
                {
                    OBVETEC.Tools.UserHelper.DisableLogOut = true;

                    CameraResult result = await cameraProvider.TakePictureAsync("OBVETEC");
                    OBVETEC.Tools.UserHelper.DisableLogOut = false;

                    if (result != null)
                    {
                        // The photo is wrapped as a FileResult over its saved path so
                        // Button_Valider can post it the same way as a picked file.
                        fileToSend = new FileResult(result.FilePath);
                        Picture1 = result;
                        TitreFile1 = "photo_1.png";
                        IsPjSelected = true;
                        IsPjSelectable = false;
                        IsPjSelectedImage = true;
                        IsPjSelectedPDF = false;
                        SelectWherePicture1 = false;
                    }
                }                
            }
            else
            {
                // Refused permission only shows an alert; the source choice row stays open.
                await this.DisplayAlert(AppResources.TransmettreDocumentPagePermissionErreurTitre, AppResources.TransmettreDocumentPagePermissionErreurLibelle, AppResources.OK);
            }

        }

        /// <summary>
        /// Public so that ReInit can call it with null arguments. It restores the empty-attachment
        /// flags, which bring back the attach field and hide both previews, and clears Picture1.
        /// TitreFile1 and fileToSend are left as they were.
        /// </summary>
        public void PieceJointes1_Remove(object sender, EventArgs e)
        {
            IsPjSelected = false;
            IsPjSelectedImage = false;
            IsPjSelectedPDF = false;
            IsPjSelectable = true;
            SelectWherePicture1 = false;
            Picture1 = null;            
        }

        #endregion
        #endregion
        #region Utilitaire
        /// <summary>
        /// Builds domain → type list, starting with the placeholder domain and adding one domain
        /// for each permission flag that is set. Domain texts must match the literals compared in
        /// the event handlers and Button_Valider. Type texts, and the three typeless domain names,
        /// must exactly match the keys of GetDictionnaryTypeDocument, including the typographic
        /// apostrophes in some of them.
        /// </summary>
        private Dictionary<string, List<string>>  GetDictionnaryToDisplay()
        {
            Dictionary<string, List<string>> dictionnaire = new Dictionary<string, List<string>>();
            List<string> typesDefaut = new List<string>();
            typesDefaut.Add(AppResources.TransmettreDocumentPageTypeDefaut);
            dictionnaire.Add(AppResources.TransmettreDocumentPageDomaineDefaut, typesDefaut);
            if (PermissionHelper.Nousecrire_Webtransfert_Sante)
            {
                List<string> types = new List<string>();
                types.Add(AppResources.TransmettreDocumentPageTypeDefaut);
                types.Add("Prestation optique");
                types.Add("Prestation hospitalière");
                types.Add("Prestation dentaire");
                types.Add("Médecine douce / Prévention (Ostéo, Psychologue, Pédicure, etc.)");
                types.Add("Décompte Assurance Maladie obligatoire");
                types.Add("Autre document de remboursement santé");
                dictionnaire.Add("Remboursement Santé", types);
            }

            if (PermissionHelper.Nousecrire_Webtransfert_Prevoyance)
            {
                List<string> types = new List<string>();
                types.Add(AppResources.TransmettreDocumentPageTypeDefaut);
                types.Add("Imprimé de demande d'indemnisation Maintien de salaire");
                types.Add("Imprimé de demande d'indemnisation Maintien des primes");
                types.Add("Bulletin de salaire");
                types.Add("Arrêté administratif pour incapacité de travail/mi-temps thérapeutique");
                types.Add("Facture pour la dépendance");
                types.Add("Autre document d’indemnisation prévoyance");
                dictionnaire.Add("Indemnisation prévoyance", types);
            }
            if (PermissionHelper.Nousecrire_Webtransfert_Majcontrat)
            {
                List<string> types = new List<string>();
                types.Add(AppResources.TransmettreDocumentPageTypeDefaut);
                types.Add("RIB/RIP/IBAN");
                types.Add("Arrêté administratif");
                types.Add("Formulaire de changement d’offre");
                types.Add("Bulletin d’adhésion aux garanties facultatives");
                types.Add("Formulaire de changement de situation personnelle ou professionnelle");
                types.Add("Autre document de mise à jour de votre contrat");
                dictionnaire.Add("Mise à jour de votre contrat", types);
            }
            if (PermissionHelper.Nousecrire_Webtransfert_Assu_Emprunt)
            {
                // An empty list marks a domain with no document type: the type picker hides and
                // the domain name is used as the ID key.
                dictionnaire.Add("Assurance emprunteur", new List<string>());
            }
            if (PermissionHelper.Nousecrire_Webtransfert_ForfaitSport)
            {
                dictionnaire.Add("Forfait sport", new List<string>());
            }
            if (PermissionHelper.Nousecrire_Webtransfert_Estimationremboursement)
            {
                List<string> types = new List<string>();
                types.Add(AppResources.TransmettreDocumentPageTypeDefaut);
                types.Add("Dentaire");
                types.Add("Optique");
                types.Add("Hospitalisation");
                types.Add("Audiologie");
                types.Add("Chirurgie laser de l'œil");
                types.Add("Appareillage, prothèses mammaires et capillaires");
                dictionnaire.Add("Estimation de remboursement / Devis Santé", types);
            }
            if (PermissionHelper.Nousecrire_Webtransfert_Autresdomaines)
            {
                dictionnaire.Add("Autre domaine", new List<string>());
            }
            

            return dictionnaire;
        }
        #endregion


        /// <summary>
        /// Size limit in bytes for a picked file, 5 × 1024 × 1024; camera photos are not checked
        /// against it.
        /// </summary>
        private static readonly int MAX_FILE_SIZE = 5242880;


        
        /// <summary>
        /// Maps type text to document type ID as one flat map shared by all domains, so each type
        /// text must be unique across domains; "Optique" and "Prestation optique" are separate
        /// keys. A repeated key would throw when the constructor calls this.
        /// </summary>
        private Dictionary<string, string> GetDictionnaryTypeDocument()
        {
            return new Dictionary<string, string>()
            {
                { "Prestation optique", "OBVETEC_WT_SOPT_FACTURE" },
                { "Prestation hospitalière", "OBVETEC_WT_SHOS_FACTURE" },
                { "Prestation dentaire", "OBVETEC_WT_SDEN_FACTURE" },
                { "Médecine douce / Prévention (Ostéo, Psychologue, Pédicure, etc.)", "OBVETEC_WT_FACTURE_PREVENTION" },
                { "Décompte Assurance Maladie obligatoire", "OBVETEC_WT_SAUT_DECOMPTE" },
                { "Autre document de remboursement santé", "OBVETEC_WT_SAUT_DOCUMENT" },
                { "Imprimé de demande d'indemnisation Maintien de salaire", "OBVETEC_WT_PSAL_DIMS" },
                { "Imprimé de demande d'indemnisation Maintien des primes", "OBVETEC_WT_PPRI_DIMP" },
                { "Bulletin de salaire", "OBVETEC_WT_PSAL_BSL" },
                { "Arrêté administratif pour incapacité de travail/mi-temps thérapeutique", "OBVETEC_WT_PSAL_AAIT" },
                { "Facture pour la dépendance", "OBVETEC_WT_PDEP_FACTURE" },
                { "Autre document d’indemnisation prévoyance", "OBVETEC_WT_PINF_BGS" },
                { "RIB/RIP/IBAN", "OBVETEC_WT_GPAI_RIB" },
                { "Arrêté administratif", "OBVETEC_WT_GSPER_AA" },
                { "Formulaire de changement d’offre", "OBVETEC_WT_GFOR_DCO" },
                { "Bulletin d’adhésion aux garanties facultatives", "OBVETEC_WT_GPRE_BGS" },
                { "Formulaire de changement de situation personnelle ou professionnelle", "OBVETEC_WT_GSPRO_BGS" },
                { "Autre document de mise à jour de votre contrat", "OBVETEC_WT_GSPER_BGS" },
                { "Assurance emprunteur", "OBVETEC_WT_ASEM" },
                { "Forfait sport", "OBVETEC_WT_PSPO_FAC" },
                { "Dentaire", "OBVETEC_WS_DEVIS_DENTAIRE" },
                { "Optique", "OBVETEC_WS_DEVIS_OPTIQUE" },
                { "Hospitalisation", "OBVETEC_WS_DEVIS_HOSPITALIER" },
                { "Audiologie", "OBVETEC_WS_DEVIS_AUDIOLOGIE" },
                { "Chirurgie laser de l'œil", "OBVETEC_WS_DEVIS_CHIRURGIE_LASER" },
                { "Appareillage, prothèses mammaires et capillaires", "OBVETEC_WS_DEVIS_APPAREILLAGE" },
                { "Autre domaine", "OBVETEC_WT_AUDO" }
            };
        }

        /// <summary>
        /// Handler for the header back arrow; it goes to the same route as the cancel button but
        /// sends no tracking event.
        /// </summary>
        public async void Click_Back(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("//accueil");
        }


		/// <summary>
		/// These control fields are assigned only in InitializeComponent and are null until it has
		/// run.
		/// </summary>
		private CustomPicker pickerDomaines;
		private CustomPicker pickerTypeDocument;
		private CustomPicker pickerAyantDroit;
		private StackLayout StackSelectType1;
		private Image ImgtakePicture1;
		private Image ImgPieceJointe1;
		private Image Imgdelete1;
		private MyImage ImgResult1;
		private PdfWebView pdfWebView;

		private static object GetAppResource(string key)
		{
			return Application.Current.Resources[key];
		}

		/// <summary>
		/// Gets the localized text by calling the translate markup extension directly, with no
		/// service provider.
		/// </summary>
		private static string Translate(string key)
		{
			return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
		}

		/// <summary>
		/// Label placed above each form field, in the light violet app colour.
		/// </summary>
		private static Label CreateFieldLabel(string key)
		{
			return new Label
			{
				Text = Translate(key),
				Margin = new Thickness(15, 5),
				TextColor = (Color)GetAppResource("VioletLegerOBVETEC"),
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Start
			};
		}

		/// <summary>
		/// The chevron and padding are bindable properties declared on SimpleCustomPicker, so they
		/// are set through SetValue.
		/// </summary>
		private static CustomPicker CreatePicker()
		{
			var picker = new CustomPicker
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(15, 0),
				TextColor = (Color)GetAppResource("VioletOBVETEC"),
				BackgroundColor = Color.White
			};
			picker.SetValue(SimpleCustomPicker.ChevronNameProperty, "down_arrow_violet");
			picker.SetValue(SimpleCustomPicker.PaddingProperty, new Thickness(15, 20, 15, 20));
			return picker;
		}

		/// <summary>
		/// Small italic note, used for the file size and file type hints.
		/// </summary>
		private static Label CreateInfoLabel(string key)
		{
			return new Label
			{
				Text = Translate(key),
				FontAttributes = FontAttributes.Italic,
				FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				TextColor = (Color)GetAppResource("VioletLegerOBVETEC")
			};
		}

		/// <summary>
		/// Builds the whole view tree in code. Every binding names a page property as a string,
		/// which must match the name passed to OnPropertyChanged, because BindingContext is the
		/// page itself. The form shows the file label only without an attachment, through the
		/// inverter, and shows the attach field, source row and previews from the IsPj* and
		/// SelectWherePicture1 flags. The root AbsoluteLayout lays the busy indicator over the
		/// page, bound to IsBusy, and adds 20 units of top padding on iOS.
		/// </summary>
		private void InitializeComponent()
		{
			var inverter = new NegateBooleanConverter();
			Resources = new ResourceDictionary();
			Resources.Add("inverter", inverter);
			Shell.SetTitleView(this, new HeaderTitleView());

			// Header
			var headerGrid = new Grid { RowSpacing = 0 };
			headerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
			headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

			var imgBack = new Image
			{
				AutomationId = "imgBack",
				Source = "fleche_precedent.png",
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(10, 10, 0, 10)
			};
			headerGrid.Children.Add(imgBack, 0, 0);

			var backTap = new TapGestureRecognizer();
			backTap.Tapped += Click_Back;
			var backArea = new BoxView
			{
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			backArea.GestureRecognizers.Add(backTap);
			headerGrid.Children.Add(backArea, 0, 0);

			var titleLabel = new Label
			{
				Text = Translate("TransmettreUnJustificatifTitre"),
				Style = (Style)GetAppResource("TitlePageStyle")
			};
			headerGrid.Children.Add(titleLabel, 0, 3, 0, 1);

			var headerLine = new BoxView
			{
				BackgroundColor = (Color)GetAppResource("JauneOBVETEC"),
				HeightRequest = 3,
				VerticalOptions = LayoutOptions.End,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			headerGrid.Children.Add(headerLine, 0, 3, 0, 1);

			var indisponibiliteView = new IndisponibiliteView();
			indisponibiliteView.SetBinding(VisualElement.IsVisibleProperty, "IsTransmissionJustificatifIndisponible");

			// Warning
			var warningGrid = new Grid();
			warningGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			warningGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
			var warningImage = new Image
			{
				Source = "attention.png",
				Margin = new Thickness(20, 5, 5, 5),
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center
			};
			warningGrid.Children.Add(warningImage, 0, 0);
			var warningLabel = new Label
			{
				Text = Translate("TransmettreDocumentPageAttentionTexte"),
				HorizontalTextAlignment = TextAlignment.Start,
				VerticalTextAlignment = TextAlignment.Center,
				TextColor = Color.Gray,
				Margin = new Thickness(5),
				FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
				FontAttributes = FontAttributes.Italic
			};
			warningGrid.Children.Add(warningLabel, 1, 0);
			var warningStack = new StackLayout();
			warningStack.Children.Add(warningGrid);

			// Form
			var formStack = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };

			formStack.Children.Add(CreateFieldLabel("TransmettreUnJustificatifDomaineLabel"));

			pickerDomaines = CreatePicker();
			pickerDomaines.SelectedIndexChanged += pickerDomaines_SelectedIndexChanged;
			pickerDomaines.SetBinding(CustomPicker.ItemsSourceProperty, "ListDomaines");
			formStack.Children.Add(pickerDomaines);

			var typeDocumentLabel = CreateFieldLabel("TransmettreUnJustificatifTypeDocumentLabel");
			typeDocumentLabel.SetBinding(VisualElement.IsVisibleProperty, "HasTypeDocument");
			formStack.Children.Add(typeDocumentLabel);

			pickerTypeDocument = CreatePicker();
			pickerTypeDocument.SetBinding(VisualElement.IsEnabledProperty, "IsDomaineSelected");
			pickerTypeDocument.SelectedIndexChanged += pickerTypeDocument_SelectedIndexChanged;
			pickerTypeDocument.SetBinding(CustomPicker.ItemsSourceProperty, "ListTypeDocument");
			pickerTypeDocument.SetBinding(VisualElement.IsVisibleProperty, "HasTypeDocument");
			formStack.Children.Add(pickerTypeDocument);

			formStack.Children.Add(CreateFieldLabel("TransmettreUnJustificatifAyantDroitLabel"));

			pickerAyantDroit = CreatePicker();
			pickerAyantDroit.SelectedIndexChanged += pickerBeneficiaire_SelectedIndexChanged;
			pickerAyantDroit.SetBinding(CustomPicker.ItemsSourceProperty, "Beneficiaires");
			pickerAyantDroit.SetBinding(CustomPicker.SelectedItemProperty, "SelectedAyantDroit");
			formStack.Children.Add(pickerAyantDroit);

			var fichierLabel = CreateFieldLabel("TransmettreUnJustificatifFichierLabel");
			fichierLabel.SetBinding(VisualElement.IsVisibleProperty, "IsPjSelected", converter: inverter);
			formStack.Children.Add(fichierLabel);

			// Attachment selector
			var attachmentGrid = new Grid
			{
				Margin = new Thickness(15, 0),
				ColumnSpacing = 0
			};
			attachmentGrid.SetBinding(VisualElement.IsVisibleProperty, "IsPjSelectable");
			attachmentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Star) });
			attachmentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			attachmentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });

			var attachmentFieldStack = new StackLayout
			{
				Padding = new Thickness(1, 1, 0, 1),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = (Color)GetAppResource("VioletLegerOBVETEC")
			};
			var attachmentFieldTap = new TapGestureRecognizer();
			attachmentFieldTap.Tapped += Button_Pj1_Clicked;
			attachmentFieldStack.GestureRecognizers.Add(attachmentFieldTap);

			var attachmentEditor = new MyEditor
			{
				BackgroundColor = Color.White,
				HeightRequest = 43,
				VerticalOptions = LayoutOptions.FillAndExpand,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				TextColor = (Color)GetAppResource("VioletLegerChampNonSelectionneOBVETEC"),
				Text = Translate("TransmettreDocumentPagePlaceholderFichier"),
				IsEnabled = false
			};
			attachmentEditor.SetValue(MyEditor.LeftPaddingProperty, 15);
			attachmentFieldStack.Children.Add(attachmentEditor);
			attachmentGrid.Children.Add(attachmentFieldStack, 0, 0);

			var attachmentImage = new Image
			{
				Source = "joindre_fichier.png",
				Aspect = Aspect.AspectFill,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			var attachmentImageTap = new TapGestureRecognizer();
			attachmentImageTap.Tapped += Button_Pj1_Clicked;
			attachmentImage.GestureRecognizers.Add(attachmentImageTap);
			attachmentGrid.Children.Add(attachmentImage, 1, 0);
			formStack.Children.Add(attachmentGrid);

			// Source choice: camera or files
			StackSelectType1 = new StackLayout { VerticalOptions = LayoutOptions.Start };
			StackSelectType1.SetBinding(VisualElement.IsVisibleProperty, "SelectWherePicture1");
			var selectTypeGrid = new Grid();
			selectTypeGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });
			selectTypeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			selectTypeGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

			ImgtakePicture1 = new Image
			{
				Source = "Icone_Appareil_Enable.png",
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.End
			};
			ImgtakePicture1.SetBinding(VisualElement.IsVisibleProperty, "NotShowImageResult1");
			var takePictureTap = new TapGestureRecognizer();
			takePictureTap.Tapped += PieceJointes1_Tapped;
			ImgtakePicture1.GestureRecognizers.Add(takePictureTap);
			selectTypeGrid.Children.Add(ImgtakePicture1, 0, 0);

			ImgPieceJointe1 = new Image
			{
				Source = "ico_dossier.png",
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.End
			};
			ImgPieceJointe1.SetBinding(VisualElement.IsVisibleProperty, "NotShowImageResult1");
			var pieceJointeTap = new TapGestureRecognizer();
			pieceJointeTap.Tapped += PieceJointesLib1_Tapped;
			ImgPieceJointe1.GestureRecognizers.Add(pieceJointeTap);
			selectTypeGrid.Children.Add(ImgPieceJointe1, 1, 0);

			StackSelectType1.Children.Add(selectTypeGrid);
			formStack.Children.Add(StackSelectType1);

			// File size and type notes
			var fileInfoStack = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Margin = new Thickness(15, 5, 15, 0)
			};
			fileInfoStack.Children.Add(CreateInfoLabel("TransmettreUnJustificatifTailleFichierLabel"));
			fileInfoStack.Children.Add(CreateInfoLabel("TransmettreUnJustificatifTypeFichierLabel"));
			formStack.Children.Add(fileInfoStack);

			// Preview
			Imgdelete1 = new Image
			{
				Source = "delete_pj.png",
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.End
			};
			Imgdelete1.SetBinding(VisualElement.IsVisibleProperty, "IsPjSelected");
			var deleteTap = new TapGestureRecognizer();
			deleteTap.Tapped += PieceJointes1_Remove;
			Imgdelete1.GestureRecognizers.Add(deleteTap);

			ImgResult1 = new MyImage
			{
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(15)
			};
			ImgResult1.SetBinding(Image.SourceProperty, "Picture1.Picture");
			ImgResult1.SetBinding(VisualElement.IsVisibleProperty, "IsPjSelectedImage");

			pdfWebView = new PdfWebView
			{
				Margin = new Thickness(10, 5),
				HeightRequest = 500,
				WidthRequest = 500,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			pdfWebView.SetBinding(VisualElement.IsVisibleProperty, "IsPjSelectedPDF");

			var scrollContent = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };
			scrollContent.Children.Add(warningStack);
			scrollContent.Children.Add(formStack);
			scrollContent.Children.Add(Imgdelete1);
			scrollContent.Children.Add(ImgResult1);
			scrollContent.Children.Add(pdfWebView);

			var scrollView = new ScrollView
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Content = scrollContent
			};

			// Buttons
			var buttonsGrid = new Grid { HorizontalOptions = LayoutOptions.FillAndExpand };
			buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			buttonsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

			var retourButton = new Button
			{
				Text = Translate("TransmettreUnJustificatifAnnulerBoutonLabel"),
				TextColor = (Color)GetAppResource("VioletLegerOBVETEC"),
				BackgroundColor = (Color)GetAppResource("GrisLegerOBVETEC"),
				Style = (Style)GetAppResource("RoundedButton")
			};
			retourButton.Clicked += Button_Retour_Clicked;
			buttonsGrid.Children.Add(retourButton, 0, 0);

			var validerButton = new Button
			{
				Text = Translate("TransmettreUnJustificatifValiderBoutonLabel"),
				TextColor = (Color)GetAppResource("ColorFFF"),
				BackgroundColor = (Color)GetAppResource("VioletLegerOBVETEC"),
				Style = (Style)GetAppResource("RoundedButton")
			};
			validerButton.Clicked += Button_Valider_Clicked;
			buttonsGrid.Children.Add(validerButton, 1, 0);

			var buttonsRow = new StackLayout
			{
				Orientation = StackOrientation.Horizontal,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			buttonsRow.Children.Add(buttonsGrid);

			var buttonsStack = new StackLayout
			{
				Margin = new Thickness(10),
				VerticalOptions = LayoutOptions.End,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			buttonsStack.Children.Add(buttonsRow);

			var barView = new ContentView { Content = new BarPage { IsMessagerie = true } };

			// Page
			var mainStack = new StackLayout
			{
				Orientation = StackOrientation.Vertical,
				Spacing = 0
			};
			AbsoluteLayout.SetLayoutFlags(mainStack, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutBounds(mainStack, new Rectangle(0, 0, 1, 1));
			mainStack.Children.Add(headerGrid);
			mainStack.Children.Add(indisponibiliteView);
			mainStack.Children.Add(scrollView);
			mainStack.Children.Add(buttonsStack);
			mainStack.Children.Add(barView);

			var activityIndicator = new ActivityIndicatorApp();
			activityIndicator.SetBinding(ActivityIndicatorApp.IsBusyProperty, "IsBusy");

			var rootLayout = new AbsoluteLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 20, 0, 0) : default(Thickness)
			};
			rootLayout.Children.Add(mainStack);
			rootLayout.Children.Add(activityIndicator);

			Content = rootLayout;
		}
    }
}
