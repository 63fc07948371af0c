/*
 * Shows one PDF from a shared document list and lets the user step to its neighbours, go back to
 * the list, or have the document mailed. Shell navigation sets two query properties: the type
 * string picks the page title, and the row index loads that entry of
 * DocumentsPageModel.SharedModel().documents. Loading picks one of three REST services from the
 * document's flags, awaits a base64 PDF and gives it to pdfWebView. Mailing uses the same
 * three-way choice. The previous and next handlers shift the index by one and reuse the same load
 * path, and isNotFirst and isNotLast are re-raised on each change so bindings can refresh. A
 * timeout from any service logs the user out.
 */
using System;
using System.Runtime.CompilerServices;
using OBVETEC.Control;
using OBVETEC.Entites;
using OBVETEC.Entites.Exceptions;
using OBVETEC.Services;
using OBVETEC.Tools;
using Microsoft.AppCenter.Analytics;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty(nameof(GetTypeDocuments), "getTypeDocuments")]
    [QueryProperty(nameof(GetNumeroLigneDocument), "getNumeroLigneDocument")]
    public partial class DocumentsPdfViewerPage : ContentPage
    {
        /// <summary>
        /// Holds the document of the latest load request. LoadPDFAsync compares against it after
        /// its await to drop stale results, and Click_SendMail mails whatever it holds at that
        /// moment.
        /// </summary>
        private Document document;
        private string _titreDocument;
        /// <summary>
        /// Raises change notification because the page is its own BindingContext. Plain
        /// auto-properties such as Titre need an explicit OnPropertyChanged call instead.
        /// </summary>
        public string TitreDocument {
            get => _titreDocument;
            set
            {
                _titreDocument = value;
                OnPropertyChanged(nameof(TitreDocument));
            }
        }

        /// <summary>
        /// Write-only target of the "getTypeDocuments" query parameter; Shell assigns the raw
        /// string, which is forwarded straight to Change_Type.
        /// </summary>
        public string GetTypeDocuments
        {
            set => Change_Type(value);
        }
        
        public string TypeDocuments { get; set; }
            
        /// <summary>
        /// Receives "getNumeroLigneDocument" as text. int.Parse throws FormatException unless it is
        /// digits, so the route must carry the list index, e.g. "3" loads documents[3].
        /// </summary>
        public string GetNumeroLigneDocument
        {
            set => Change_Document(int.Parse(value));
        }
        public int NumeroLigneDocument { get; set; }

        public bool isNotFirst => NumeroLigneDocument != 0;
        
        /// <summary>
        /// False only at the last index of the shared list. With 5 documents, index 4 equals Count
        /// - 1 = 4, so isNotLast is false.
        /// </summary>
        public bool isNotLast
        {
            get
            {
                var m = DocumentsPageModel.SharedModel();
                return !(NumeroLigneDocument == m.documents.Count - 1);
            }
        }
        
        public string Titre { get; set; }

        public DocumentsPdfViewerPage()
        {
            // Set before InitializeComponent so the XAML bindings resolve against the page itself
            // as soon as they are created.
            BindingContext = this;
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            // The back button opens the flyout menu instead of popping this page.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                Command = new Command(() =>
                {
                    Shell.Current.FlyoutIsPresented = true;
                })
            });

        }

        /// <summary>
        /// Equals is case-sensitive, so any value other than exactly "prevoyances" or "juridiques"
        /// falls back to the generic title. A null type throws at the first Equals call.
        /// </summary>
        public void Change_Type(string type)
        {
            TypeDocuments = type;

            if (TypeDocuments.Equals("prevoyances")) {
                Titre = AppResources.DocumentsPrevoyanceTitre;
            }else if (TypeDocuments.Equals("juridiques"))
            {
                Titre = AppResources.DocumentsJuridiquesTitre;
            }
            else
            {
                Titre = AppResources.DocumentsTitre;
            }

            OnPropertyChanged(nameof(Titre));
     
        }

        /// <summary>
        /// The index is stored before the notifications so the bound getters read the new value.
        /// The caller must pass an index inside the shared list, because the navigation handlers
        /// below do not check bounds themselves.
        /// </summary>
        public void Change_Document(int nouveauNumeroLigneDocument)
        {
            NumeroLigneDocument = nouveauNumeroLigneDocument; 
            OnPropertyChanged(nameof(isNotFirst));
            OnPropertyChanged(nameof(isNotLast));
            var m = DocumentsPageModel.SharedModel();
            LoadPDFAsync(m.documents[nouveauNumeroLigneDocument]);
        }
        
        /// <summary>
        /// Passes the current type back so the list page reopens with the same type.
        /// </summary>
        public async void Click_Back(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("documents?getTypeDocuments=" + TypeDocuments);
        }

        /// <summary>
        /// async void: exceptions other than TimeoutApplicationException are not caught here and
        /// escape to the caller's synchronization context. Navigating quickly starts overlapping
        /// loads, and only the last one requested sets the viewer.
        /// </summary>
        public async void LoadPDFAsync(Document document)
        {
            IsBusy = true;
            this.document = document;
            // Upper-cased with the invariant culture so the header does not vary by device locale.
            // A null Libelle gives an empty title.
            if (document.Libelle != null)
            {
                TitreDocument = document.Libelle.ToUpperInvariant();
            }
            else
            {
                TitreDocument = string.Empty;
            }

            // A document that matches none of the three flag groups leaves pdf null, so the viewer
            // keeps its previous content.
            string pdf = null;
            if (document.IsAttestation || document.IsAttestationAvecBeneficaires)
            {
                var restService = DependencyService.Get<IAttestationRestService>();
                try
                {
                    pdf = await restService.GetPDFAttestation(UserHelper.numAdherent, document);
                }
                catch (TimeoutApplicationException)
                {
                    // On timeout the session is ended and the busy flag cleared, and the viewer is
                    // left unchanged.
                    UserHelper.LogOut();
                    IsBusy = false;
                    return;
                }
            }
            else if (document.IsAvisEcheance || document.IsDecomptePrevoyance || document.IsAppelCotisation) 
            {
                var restService = DependencyService.Get<IAvisEcheanceRestService>();
                try
                {
                    pdf = await restService.GetPDFAvisEcheance(document.Code);
                }
                catch (TimeoutApplicationException)
                {
                    UserHelper.LogOut();
                    IsBusy = false;
                    return;
                }
            }
            else if (document.IsDocumentJuridique) 
            {
                var restService = DependencyService.Get<IDocumentJuridiqueRestService>();
                try
                {
                    pdf = await restService.GetPDFDocumentJuridique(document.TypeDocumentJuridique, document.Code);
                }
                catch (TimeoutApplicationException)
                {
                    UserHelper.LogOut();
                    IsBusy = false;
                    return;
                }
            }

            // A later request has replaced this document: its own load sets the viewer.
            if (this.document != document)
            {
                return;
            }
            // A null result from a service leaves the earlier PDF on screen, but IsBusy is still
            // cleared.
            if (pdf != null)
            {
                pdfWebView.PdfBase64 = pdf;
            }
            
            IsBusy = false;
        }

        public void Click_DocumentPrecedent(object sender, EventArgs e)
        {
           // Example: at index 2 this loads index 1 and re-raises both boundary flags.
           Change_Document(NumeroLigneDocument - 1);
        }

        public void Click_DocumentSuivant(object sender, EventArgs e)
        {
            Change_Document(NumeroLigneDocument + 1);
        }

        public async void Click_SendMail(object sender, EventArgs e)
        {
            // Starts false so that a document matching none of the three branches ends in the
            // error alert.
            bool sendEmail = false;

            //recup et mis en cache des infos persos avant l'envoi du mail
            if (!await UserHelper.chargerInformationsPersonnelles(UserHelper.loggedPersonne.bpu) || UserHelper.mailLoggedPersonne == null || UserHelper.mailLoggedPersonne.Length == 0)
            {   
                // Reached when refreshing personal data fails or the cached address is null or
                // empty. Nothing is sent, since the success message must quote that address.
                await DisplayAlert("Erreur",
                    "Une erreur s'est produite, veuillez réessayer ultérieurement.",
                    AppResources.OK);
                return;
            }
            if (document.IsAttestation || document.IsAttestationAvecBeneficaires)
            {
                var restService = DependencyService.Get<IAttestationRestService>();
                try
                {
                    sendEmail = await restService.SendAttestation(UserHelper.numAdherent, document);
                }
                catch (TimeoutApplicationException)
                {
                    UserHelper.LogOut();
                    IsBusy = false;
                    return;
                }
            }
            else if (document.IsAvisEcheance || document.IsDecomptePrevoyance || document.IsAppelCotisation) 
            {
                var restService = DependencyService.Get<IAvisEcheanceRestService>();
                try
                {
                    sendEmail = await restService.SendAvisEcheance(document);
                }
                catch (TimeoutApplicationException)
                {
                    UserHelper.LogOut();
                    IsBusy = false;
                    return;
                }
            }
            else if (document.IsDocumentJuridique) 
            {
                var restService = DependencyService.Get<IDocumentJuridiqueRestService>();
                try
                {
                    sendEmail = await restService.SendDocumentJuridique(document.TypeDocumentJuridique, document.Code);
                }
                catch (TimeoutApplicationException)
                {
                    UserHelper.LogOut();
                    IsBusy = false;
                    return;
                }
            }
            
            // True reports success and names the cached address. False, including the
            // no-matching-type case, shows the generic error.
            if(sendEmail)
                await DisplayAlert("Succès",
                "Votre document a été envoyé sur "+ UserHelper.mailLoggedPersonne +".",
                AppResources.OK);
            else
                await DisplayAlert("Erreur",
                    "Une erreur s'est produite, veuillez réessayer ultérieurement.",
                    AppResources.OK);

            IsBusy = false;
        }
    }
}
