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

namespace OBVETEC.Pages
{
    public partial class TransmettreDocumentPage : ContentPage
    {
        #region Variable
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
                listTypeDocument = value;
                OnPropertyChanged("ListTypeDocument");
                // HasTypeDocument is derived from this list, so its change is announced here too.
                OnPropertyChanged("HasTypeDocument");
            }
        }

        public bool HasTypeDocument
        {
            get
            {
                return ListTypeDocument != null && ListTypeDocument.Count != 0;
            }
        }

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
            }
        }

        Dictionary<string, List<string>> DictionnaryToDisplay; // DOMAINE -> TYPE
        Dictionary<string, string> DictionnaryTypeDocument; // TYPE -> ID
        FileResult fileToSend =null;
        public bool IsTransmissionJustificatifIndisponible
        {
            get { return IncidentHelper.Transmission_Justificatif; }
        }
        #endregion
        #region Constructeur
        public TransmettreDocumentPage()
        {
            DictionnaryToDisplay = GetDictionnaryToDisplay();
            DictionnaryTypeDocument = GetDictionnaryTypeDocument();
            SelectWherePicture1 = false;

            Beneficiaires = new ObservableCollection<Personne>();
            // BindingContext is set before InitializeComponent so XAML bindings resolve against
            // this page as soon as they are created.
            BindingContext = this;
            IsPjSelectable = true;
            IsPjSelected = false;
            IsPjSelectedImage = false;
            IsPjSelectedPDF = false;
            fileToSend = null;
            NavigationPage.SetHasNavigationBar(this, false);
            // The back button opens the flyout menu instead of popping the page.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior { Command = new Command(() => { Shell.Current.FlyoutIsPresented = true; }) });
            InitializeComponent();
            loadBeneficiaires();
            // Set after InitializeComponent and loadBeneficiaires, which returns at its first
            // await, so the domain picker has items before ReInit selects the first one.
            ListDomaines = new ObservableCollection<string>(DictionnaryToDisplay.Keys);
            ReInit();
        }

        /// <summary>
        /// Returns the form to the placeholder domain and clears any attachment. ListDomaines
        /// always holds the placeholder, so index 0 exists.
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
        async void loadBeneficiaires()
        {
            IsBusy = true;
            Dictionary<string, Personne> excludedPersonnes = new Dictionary<string, Personne>();
            // The signed-in member is stored under the rank key "01", so a beneficiary with that
            // rank is never added and the member sorts ahead of ranks such as "02" when the list
            // is ordered by key.
            excludedPersonnes.Add("01", UserHelper.loggedPersonne);
            List<string> bpuTraitees = new List<string>();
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
                            // A person is added only once. Duplicates are caught both by bpu and
                            // by rank, and the rank check also keeps Dictionary.Add from throwing
                            // on a repeated key.
                            if ((!bpuTraitees.Contains(b.bpuPersonne)) && (!excludedPersonnes.ContainsKey(b.rangAdherent)))
                            {
                                if (b.dtDebValid != null)
                                {
                                    DateTime now = DateTime.Now;
                                    DateTime? dtStart = DateHelper.createDateTime(DateHelper.getDateFormat(b.dtDebValid));
                                    // If the start date cannot be parsed, dtStart is null and the
                                    // lifted comparison is false, so the beneficiary is kept.
                                    if (now < dtStart)
                                    {
                                        continue;
                                    }
                                }

                                if (b.dtFinValid != null)
                                {
                                    // The end date is compared with a point six months ahead. A
                                    // beneficiary is skipped when their validity ends before then:
                                    // with an end date three months from today, now + 6 months is
                                    // later than dtEnd, so they are left out.
                                    DateTime now = DateTime.Now.AddMonths(6);
                                    DateTime? dtEnd = DateHelper.createDateTime(DateHelper.getDateFormat(b.dtFinValid));
                                    if (now > dtEnd)
                                    {
                                        continue;
                                    }
                                }
                                // Only beneficiaries with no end of registration are looked up.
                                // Each lookup is awaited one at a time, so the list appears only
                                // after every call has returned.
                                if (b.dtFinEnregistrement == null)
                                {
                                    try
                                    {
                                        Personne p = await servicePersonne.consulterPersonne(b.bpuPersonne);

                                        // A null answer from the service leaves the person out
                                        // without marking their bpu, so a later guarantee that
                                        // lists the same bpu triggers another lookup.
                                        if (p != null)
                                        {
                                            p.Clean();
                                            excludedPersonnes.Add(b.rangAdherent, p);
                                            bpuTraitees.Add(b.bpuPersonne);
                                        }
                                    }
                                    catch(TimeoutApplicationException tae)
                                    {
                                        // A timeout ends the session and leaves Beneficiaires as
                                        // it was, which is empty after construction.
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

            // The ordering uses string keys, so ranks compare character by character. For example
            // "10" sorts before "2".
            var items = from item in excludedPersonnes.OrderBy(item => item.Key) select item;

            ObservableCollection<OBVETEC.Entites.Personne.Personne> personnes = new ObservableCollection<OBVETEC.Entites.Personne.Personne>();

            foreach (var item in items)
            {
                personnes.Add(item.Value);
            }

            Beneficiaires = personnes;

            // The first entry is preselected so the person picker is never empty when a list
            // exists. The member comes first by the key ordering above.
            if (Beneficiaires.Count != 0)
            {
                pickerDomaines.SelectedIndex = 0;
                pickerAyantDroit.SelectedItem = Beneficiaires[0];
            }

            IsBusy = false;
        }
        #endregion
        #region Event
        private void pickerDomaines_SelectedIndexChanged(object sender, EventArgs e)
        {
            string domaineSelected = pickerDomaines.SelectedItem.ToString();
            AnalyticsHelper.trackEvent("melrono-transmettre-un-justificatif", "clic", "melrono-liste-deroulante-domaine-" + domaineSelected.ToLower().Replace(" ", "-") + " | ecran-transmettre-un-justificatif");

            HttpHelper.SendLogAsync("domaine choisi " + domaineSelected.ToLower().Replace(" ", "-"));
            // Every key of DictionnaryToDisplay comes from the domain list, so the lookup finds
            // it. Domains built with an empty list leave HasTypeDocument false, and the type
            // picker keeps its previous selection.
            ListTypeDocument = new ObservableCollection<string>(DictionnaryToDisplay[domaineSelected]);
            // The type picker is reset only when the new domain has types, so the first entry, the
            // placeholder, is selected by default.
            if (HasTypeDocument)
            {
                pickerTypeDocument.SelectedIndex = 0;
                pickerTypeDocument.SelectedItem = ListTypeDocument[0];
            }
        }

        private void pickerTypeDocument_SelectedIndexChanged(object sender, EventArgs e) 
        {

            string docSelected = pickerTypeDocument.SelectedItem.ToString();
            AnalyticsHelper.trackEvent("melrono-transmettre-un-justificatif", "clic", "melrono-liste-deroulante-domaine-" + docSelected.ToLower().Replace(" ", "-") + " | ecran-transmettre-un-justificatif");
            HttpHelper.SendLogAsync("type de document choisi " + docSelected.ToLower().Replace(" ", "-"));


            // For these two contract update documents, the person is forced to the signed-in
            // member and the picker is locked. This relies on the member object being the same
            // instance held in Beneficiaires under "01". Any other choice unlocks the picker
            // again.
            if (pickerDomaines.SelectedItem.ToString().Equals("Mise à jour de votre contrat"))
            {
                if ("RIB/RIP/IBAN".Equals(docSelected) || "Formulaire de changement d’offre".Equals(docSelected))
                {
                    //On prend par default "Moi"
                    pickerAyantDroit.SelectedItem = UserHelper.loggedPersonne;
                    pickerAyantDroit.IsEnabled = false;
                    return;
                }

            }
            pickerAyantDroit.IsEnabled = true;
            
        }
        private void pickerBeneficiaire_SelectedIndexChanged(object sender, EventArgs e)
        {
            string benef = pickerAyantDroit.SelectedItem.ToString();
            AnalyticsHelper.trackEvent("melrono-transmettre-un-justificatif", "clic", "melrono-liste-deroulante-domaine-" + benef.ToLower().Replace(" ", "-") + " | ecran-transmettre-un-justificatif");
            HttpHelper.SendLogAsync("beneficiaire choisi " + benef.ToLower().Replace(" ", "-"));
        }

        private async void Button_Retour_Clicked(object sender, EventArgs e)
		{
            AnalyticsHelper.trackEvent("melrono-transmettre-un-justificatif", "clic", "melrono-bouton-annuler | ecran-transmettre-un-justificatif");
            await Shell.Current.GoToAsync("//accueil");
        }

        private async void Button_Valider_Clicked(object sender, EventArgs e)
        {
            // The placeholder domain is the first key of the domain dictionary and counts as no
            // choice.
            if (AppResources.TransmettreDocumentPageDomaineDefaut.Equals(pickerDomaines.SelectedItem))
            {
                IsBusy = false;
                await this.DisplayAlert("Erreur", "Merci de saisir un domaine.", AppResources.OK);
                HttpHelper.SendLogAsync("bouton valider - domaine absent");
                return;
            }

            // Domains without a type list skip the type check. For them the document type is later
            // looked up by the domain name itself.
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
            // The attachment flags decide whether something is attached. fileToSend is not cleared
            // on removal, so these flags are the only guard against sending a removed file.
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
            // The file name comes from the picked file or the photo. The generated name is used
            // only when none was ever set, and its extension follows the PDF flag.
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
            // The content type follows the same flag as the extension, so a JPEG chosen from files
            // is still labelled PNG.
            toSend.contentType = IsPjSelectedPDF ? "PDF" : "PNG";
            // These three domain names must also be keys of DictionnaryTypeDocument, or the lookup
            // throws before anything is sent.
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
            // A new identifier is created on each press, so retrying after a failure creates a
            // separate deposit.
            pliGed.idFluxDepot = Guid.NewGuid().ToString();
            pliGed.numeroAdherent = UserHelper.numAdherent;
            pliGed.source = "WEBTRANSF";
            pliGed.typeStatutPersonnePrincipale = "ADHERENT";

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
                IsBusy = false;
                HttpHelper.SendLogAsync("bouton valider - timeout detecte");
                UserHelper.LogOut();
                return;
            }
            catch (RequestTooBigException rte)
            {
                IsBusy = false;
                HttpHelper.SendLogAsync("bouton valider - timeout detecte");

                result = false;
                tooBig = true;
            }
            catch (Exception e2)
            {
                IsBusy = false;
                HttpHelper.SendLogAsync("bouton valider - erreur remontee " + e2.Message);
                result = false;
            }


            IsBusy = false;

            string titre = AppResources.TransmettreDocumentPageEnvoiSuccesTitre;
            string message = AppResources.TransmettreDocumentPageEnvoiSuccesMessage;
            // Any exception other than a timeout ends up here with result false, so the user sees
            // the failure alert.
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
                // The form is reset only after success, so the user can retry a failed upload
                // without choosing everything again.
                ReInit();
            }
        }

        #endregion

        #region Binding

        #region Piece jointe 1
        CameraResult picture1;
        public CameraResult Picture1
        {
            get
            {
                return picture1;
            }
            set
            {
                // Setting the same picture again raises no change notification.
                if (Equals(value, picture1))
                {
                    return;
                }

                picture1 = value;
                OnPropertyChanged("Picture1");
            }
        }

        string titreFile1;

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


        private void Button_Pj1_Clicked(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-transmettre-un-justificatif", "clic", "melrono-bouton-piece-jointe | ecran-transmettre-un-justificatif");

            IsPjSelectable = false;
            SelectWherePicture1 = true;
        }

        private async void PieceJointesLib1_Tapped(object sender, EventArgs e)
        {
            try
            {
                // Automatic logout is held off while the system picker is open. It is restored
                // right after the picker returns, before any check.
                OBVETEC.Tools.UserHelper.DisableLogOut = true;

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
                // The size is checked before fileToSend is replaced, so a rejected file leaves any
                // earlier attachment in place.
                if (new FileInfo(result.FullPath).Length > MAX_FILE_SIZE) {
                    await this.DisplayAlert(AppResources.TransmettreDocumentPageTailleErreurTitre, AppResources.TransmettreDocumentPageTailleErreurLibelle, AppResources.OK);
                    return;
                }
                fileToSend = result;
                var stream = await result.OpenReadAsync();
                if (stream != null)
                {
                    // A file is treated as PDF when its name ends with lowercase "pdf". Every
                    // other accepted file goes down the image path.
                    if (result.FileName.EndsWith("pdf"))
                    {
                        string pdfBase64 = null; ;
                        using (var ms = new MemoryStream())
                        {
                            // The whole PDF is copied into memory to feed the viewer as base64.
                            // This is a second read of the file, apart from the upload.
                            stream.CopyTo(ms);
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
                        image.Source = ImageSource.FromStream(() => stream);
                        image.BackgroundColor = Color.Gray;
                        
                        Picture1 = new CameraResult() {  Picture = image.Source };
                    }

                    TitreFile1 = result.FileName;
                    IsPjSelected = true;
                    // The image and PDF flags are always opposite here, and they decide both the
                    // preview shown and the extension and content type used on upload.
                    IsPjSelectedImage = !result.FileName.EndsWith("pdf");
                    IsPjSelectedPDF = result.FileName.EndsWith("pdf");
                    IsPjSelectable = false;
                    SelectWherePicture1 = false;

                }
            }
            catch (Exception exception)
            {
                // Only permission failures are shown to the user. Any other exception is swallowed
                // and the attachment state is left unchanged.
                if (exception is PermissionException)
                {
                    await this.DisplayAlert(AppResources.TransmettreDocumentPagePermissionErreurTitre, AppResources.TransmettreDocumentPagePermissionErreurLibelle, AppResources.OK);
                }
            }
            
        }

        private async void PieceJointes1_Tapped(object sender, EventArgs e)
        {

            // Without a granted camera permission the camera is never opened, and the user is told
            // why.
            PermissionStatus permissionCamera = await DependencyService.Get<ICheckPermission>().CheckAndRequestCameraPermission();
            if (permissionCamera.Equals(PermissionStatus.Granted))
            {
                ICameraProvider cameraProvider = DependencyService.Get<ICameraProvider>();
                if (cameraProvider != null)
                {
                    OBVETEC.Tools.UserHelper.DisableLogOut = true;

                    // A null result, such as a cancelled capture, leaves the previous attachment
                    // untouched.
                    CameraResult result = await cameraProvider.TakePictureAsync("OBVETEC");
                    OBVETEC.Tools.UserHelper.DisableLogOut = false;

                    if (result != null)
                    {
                        // The upload uses the captured file's path, while the name sent is always
                        // "photo_1.png".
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
                await this.DisplayAlert(AppResources.TransmettreDocumentPagePermissionErreurTitre, AppResources.TransmettreDocumentPagePermissionErreurLibelle, AppResources.OK);
            }

        }

        /// <summary>
        /// Only the display state and flags are reset. TitreFile1 and fileToSend keep their last
        /// values until another file is chosen.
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
        /// Builds domain → document types according to the member's permissions. The placeholder
        /// domain is always added first, and ReInit and loadBeneficiaires select index 0 relying on
        /// keys coming back in insertion order. Domains with an empty list are submitted by domain
        /// name.
        /// </summary>
        private Dictionary<string, List<string>>  GetDictionnaryToDisplay()
        {
            Dictionary<string, List<string>> dictionnaire = new Dictionary<string, List<string>>();
            List<string> temporaire = new List<string>();
            temporaire.Add(AppResources.TransmettreDocumentPageTypeDefaut);
            dictionnaire.Add(AppResources.TransmettreDocumentPageDomaineDefaut, temporaire);
            if (PermissionHelper.Nousecrire_Webtransfert_Sante)
            {
                List<string> temporaire2 = new List<string>();
                temporaire2.Add(AppResources.TransmettreDocumentPageTypeDefaut);
                temporaire2.Add("Prestation optique");
                temporaire2.Add("Prestation hospitalière");
                temporaire2.Add("Prestation dentaire");
                temporaire2.Add("Médecine douce / Prévention (Ostéo, Psychologue, Pédicure, etc.)");
                temporaire2.Add("Décompte Assurance Maladie obligatoire");
                temporaire2.Add("Autre document de remboursement santé");
                dictionnaire.Add("Remboursement Santé", temporaire2);
            }

            if (PermissionHelper.Nousecrire_Webtransfert_Prevoyance)
            {
                List<string> temporaire2 = new List<string>();
                temporaire2.Add(AppResources.TransmettreDocumentPageTypeDefaut);
                temporaire2.Add("Imprimé de demande d'indemnisation Maintien de salaire");
                temporaire2.Add("Imprimé de demande d'indemnisation Maintien des primes");
                temporaire2.Add("Bulletin de salaire");
                temporaire2.Add("Arrêté administratif pour incapacité de travail/mi-temps thérapeutique");
                temporaire2.Add("Facture pour la dépendance");
                temporaire2.Add("Autre document d’indemnisation prévoyance");
                dictionnaire.Add("Indemnisation prévoyance", temporaire2);
            }
            if (PermissionHelper.Nousecrire_Webtransfert_Majcontrat)
            {
                List<string> temporaire2 = new List<string>();
                temporaire2.Add(AppResources.TransmettreDocumentPageTypeDefaut);
                temporaire2.Add("RIB/RIP/IBAN");
                temporaire2.Add("Arrêté administratif");
                temporaire2.Add("Formulaire de changement d’offre");
                temporaire2.Add("Bulletin d’adhésion aux garanties facultatives");
                temporaire2.Add("Formulaire de changement de situation personnelle ou professionnelle");
                temporaire2.Add("Autre document de mise à jour de votre contrat");
                dictionnaire.Add("Mise à jour de votre contrat", temporaire2);
            }
            if (PermissionHelper.Nousecrire_Webtransfert_Assu_Emprunt)
            {
                dictionnaire.Add("Assurance emprunteur", new List<string>());
            }
            if (PermissionHelper.Nousecrire_Webtransfert_ForfaitSport)
            {
                dictionnaire.Add("Forfait sport", new List<string>());
            }
            if (PermissionHelper.Nousecrire_Webtransfert_Estimationremboursement)
            {
                List<string> temporaire17 = new List<string>();
                temporaire17.Add(AppResources.TransmettreDocumentPageTypeDefaut);
                temporaire17.Add("Dentaire");
                temporaire17.Add("Optique");
                temporaire17.Add("Hospitalisation");
                temporaire17.Add("Audiologie");
                temporaire17.Add("Chirurgie laser de l'œil");
                temporaire17.Add("Appareillage, prothèses mammaires et capillaires");
                dictionnaire.Add("Estimation de remboursement / Devis Santé", temporaire17);
            }
            if (PermissionHelper.Nousecrire_Webtransfert_Autresdomaines)
            {
                dictionnaire.Add("Autre domaine", new List<string>());
            }
            

            return dictionnaire;
        }
        #endregion
    }
}
