/*
 * Shows the member's documents of one of three kinds: notices and attestations, provident
 * statements, or legal documents. Shell navigation picks the kind through the "getTypeDocuments"
 * query value, which calls Change_Type. Change_Type sets the title and empty text, then starts one
 * of three async loaders without awaiting it. Each loader binds a fresh ListDocuments, fills it
 * from a REST service got through DependencyService, and finally sets DocumentsVide and IsBusy.
 * After every await a loader checks that its list is still the bound one, so a superseded load
 * stops; a TimeoutApplicationException logs the user out. Tapped rows open in the PDF viewer or
 * are emailed to the user.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using OBVETEC.Entites;
using OBVETEC.Entites.Exceptions;
using OBVETEC.Tools;
using OBVETEC.Services;
using OBVETEC.Entites.DocumentGED;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty(nameof(GetTypeDocuments), "getTypeDocuments")]
    public partial class DocumentsPage : ContentPage
    {
        /// <summary>
        /// Replaced, never cleared, on each load, so the reference a loader captures identifies
        /// that load.
        /// </summary>
        private ObservableCollection<Document> _listDocuments;

        /// <summary>
        /// Raises the change notification so the XAML list rebinds to each new collection; the page
        /// is its own BindingContext.
        /// </summary>
        public ObservableCollection<Document> ListDocuments
        {
            get { return _listDocuments; }
            set
            {
                _listDocuments = value;
                OnPropertyChanged(nameof(ListDocuments));
            }
        }

        /// <summary>
        /// Set only when a loader finishes, never at its start, so during a new load it still holds
        /// the previous load's result.
        /// </summary>
        bool documentsVide;
        public bool DocumentsVide
        {
            get { return documentsVide; }
            set
            {
                documentsVide = value;
                OnPropertyChanged(nameof(DocumentsVide));
            }
        }

        /// <summary>
        /// True only for the default notices-and-attestations list; false for the "prevoyances" and
        /// "juridiques" lists.
        /// </summary>
        bool isListeDocuments;
        public bool IsListeDocuments
        {
            get { return isListeDocuments; }
            set
            {
                isListeDocuments = value;
                OnPropertyChanged(nameof(IsListeDocuments));
            }
        }

        /// <summary>
        /// Write-only target of the QueryProperty attribute: each navigation carrying
        /// getTypeDocuments passes the raw query value straight to Change_Type.
        /// </summary>
        public string GetTypeDocuments
        {
            set
            {
                Change_Type(value);
            }
        }

        /// <summary>
        /// Last type given to Change_Type; Click_Back and Click_PdfViewer read it, so they rely on
        /// Change_Type having run first.
        /// </summary>
        public string TypeDocuments { get; set; }

        /// <summary>
        /// Titre and Vide are plain auto-properties with no notification, which is why Change_Type
        /// raises their changes by hand.
        /// </summary>
        public string Titre { get; set; }

        public string Vide { get; set; }

        public DocumentsPage()
        {
            // Set before InitializeComponent so the bindings created by the XAML resolve against
            // this page's properties.
            BindingContext = this;

            InitializeComponent();

            NavigationPage.SetHasNavigationBar(this, false);

            // The back button opens the Shell flyout instead of popping the page; the in-page back
            // action is Click_Back.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior { Command = new Command(() => {Shell.Current.FlyoutIsPresented = true;})});
        }

        /// <summary>
        /// Expression-bodied with no change notification, so a binding sees the IncidentHelper
        /// value only when it reads the property.
        /// </summary>
        public bool IsAttestationDocumentIndisponible => IncidentHelper.Attestation_Document;

        /// <summary>
        /// Matches the exact, case-sensitive strings "prevoyances" and "juridiques"; any other
        /// value, "contrat" included, selects the default list. type must not be null, since Equals
        /// is called on it.
        /// </summary>
        public void Change_Type(string type)
        {
            TypeDocuments = type;
            // Reset first so only the default branch turns it back on.
            IsListeDocuments = false;
            if (TypeDocuments.Equals("prevoyances"))
            {
                Titre = AppResources.DocumentsPrevoyanceTitre;
                Vide = AppResources.DocumentsPrevoyanceVide;
                // The loader is async void and not awaited, so Change_Type returns at its first
                // await and the notifications below fire before any data arrives.
                LoadDataDecomptesPrevoyanceAsync();
            }
            else if (TypeDocuments.Equals("juridiques"))
            {
                Titre = AppResources.DocumentsJuridiquesTitre;
                Vide = AppResources.DocumentsJuridiquesVide;
                LoadDataDocumentsJuridiquesAsync();
            }
            else
            {
                Titre = AppResources.DocumentsTitre;
                Vide = AppResources.DocumentsVide;
                IsListeDocuments = true;
                LoadDataAvisEcheancesAttestationsAsync();
            }
            // Needed because Titre and Vide do not notify on their own; IsListeDocuments is raised
            // again even though its setter already did.
            OnPropertyChanged(nameof(Vide));
            OnPropertyChanged(nameof(Titre));
            OnPropertyChanged(nameof(IsListeDocuments));
        }

        /// <summary>
        /// Provident statements return to the "//remboursement" route, and the default list returns
        /// to "//contrat". Legal documents stay on this page and switch back to the default list.
        /// </summary>
        public async void Click_Back(object sender, EventArgs e)
        {
            if (TypeDocuments.Equals("prevoyances"))
            {
                await Shell.Current.GoToAsync("//remboursement");
            }
            else if (TypeDocuments.Equals("juridiques"))
            {
                Change_Type("contrat");
            }
            else
            {
                await Shell.Current.GoToAsync("//contrat");
            }
        }

        /// <summary>
        /// Bound to row controls and list taps; takes the row's Document from the sender's
        /// BindingContext, falling back to the ListView's selected item.
        /// </summary>
        public async void Click_PdfViewer(object sender, EventArgs e)
        {
            var tapImg = sender as View;

            if (tapImg == null)
            {
                return;
            }

            var document = tapImg.BindingContext as Document;
            if (document == null)
            {
                // The XAML list named LDocument supplies the selection when the sender carries no
                // Document.
                if (LDocument.SelectedItem != null && LDocument.SelectedItem is Document)
                {
                    document = LDocument.SelectedItem as Document;
                }
                if (document == null)
                {
                    return;
                }
            }
            // The whole current list goes to the viewer through the shared model, with the row's
            // position in it as the query index. The viewer is thus expected to look the document
            // up in that list.
            DocumentsPageModel.SharedModel().documents = ListDocuments;
            await Shell.Current.GoToAsync($"documents_pdf_viewer?getTypeDocuments={TypeDocuments}&getNumeroLigneDocument={ListDocuments.IndexOf(document)}");
        }

        /// <summary>
        /// Asks the matching service to mail the tapped document to the logged-in user. It shows a
        /// success or error alert and clears IsBusy on every path that reaches a service or an
        /// alert.
        /// </summary>
        public async void Click_SendMail(object sender, EventArgs e)
        {
            IsBusy = true;

            var tapImg = sender as View;
            if (tapImg == null)
            {
                return;
            }

            var document = tapImg.BindingContext as Document;
            if (document == null)
            {
                return;
            }

            bool sendEmail = false;

            // Refreshes the user's personal data first; the mail address is checked only when that
            // load returns true, and an empty or missing address counts as a failure.
            if(!await UserHelper.chargerInformationsPersonnelles(UserHelper.loggedPersonne.bpu) || UserHelper.mailLoggedPersonne == null || UserHelper.mailLoggedPersonne.Length == 0)
            {
                await DisplayAlert("Erreur", "Une erreur s'est produite, veuillez réessayer ultérieurement.", AppResources.OK);
                IsBusy = false;
                return;
            }

            // Routing follows the Document flags: either attestation flag goes to the attestation
            // service with the member number. Notices, provident statements and contribution calls
            // go to the notice service. Legal documents go by their type and code. A row with no
            // flag set leaves sendEmail false and ends on the error alert.
            if (document.IsAttestation || document.IsAttestationAvecBeneficaires)
            {
                try
                {
                    sendEmail = await DependencyService.Get<IAttestationRestService>().SendAttestation(UserHelper.numAdherent, document);
                }
                catch (TimeoutApplicationException)
                {
                    // A timeout logs the user out and ends without any alert.
                    UserHelper.LogOut(); IsBusy = false; return;
                }
            }
            else if (document.IsAvisEcheance || document.IsDecomptePrevoyance || document.IsAppelCotisation)
            {
                try
                {
                    sendEmail = await DependencyService.Get<IAvisEcheanceRestService>().SendAvisEcheance(document);
                }
                catch (TimeoutApplicationException)
                {
                    UserHelper.LogOut(); IsBusy = false; return;
                }
            }
            else if (document.IsDocumentJuridique)
            {
                try
                {
                    sendEmail = await DependencyService.Get<IDocumentJuridiqueRestService>().SendDocumentJuridique(document.TypeDocumentJuridique, document.Code);
                }
                catch (TimeoutApplicationException)
                {
                    UserHelper.LogOut(); IsBusy = false; return;
                }
            }

            if (sendEmail)
            {
                // The confirmation names the address reloaded above, so it matches where the
                // service was asked to send.
                await DisplayAlert("Succès", "Votre document a été envoyé sur " + UserHelper.mailLoggedPersonne + ".", AppResources.OK);
            }
            else
            {
                await DisplayAlert("Erreur", "Une erreur s'est produite, veuillez réessayer ultérieurement.", AppResources.OK);
            }
            IsBusy = false;
        }

        /// <summary>
        /// Switches the list in place without navigating; Click_Back then brings the default list
        /// back.
        /// </summary>
        public void Click_DocumentsJuridiques(object sender, EventArgs e)
        {
            Change_Type("juridiques");
        }

        /// <summary>
        /// Adds rows in a fixed order: payment notices, then updated contribution calls, then
        /// attestations. It needs two service calls, plus one person lookup per attestation
        /// beneficiary.
        /// </summary>
        async void LoadDataAvisEcheancesAttestationsAsync()
        {
            IsBusy = true;

            ListDocuments = new ObservableCollection<Document>();
            // A load started later binds its own list: this one then stops after its next await,
            // adding no rows and leaving the busy and empty flags to the later load.
            ObservableCollection<Document> liste = ListDocuments;

            IAvisEcheanceRestService serviceAvis = DependencyService.Get<IAvisEcheanceRestService>();
            List<DocumentGED> etiquettes;
            try
            {
                etiquettes = await serviceAvis.GetAvisEcheance(UserHelper.numAdherent);
                if (liste != ListDocuments) return;

                // Notices are GED entries that have files and no file coded "PIECE_APPELCOT";
                // entries with such a file are handled as contribution calls below.
                List<DocumentGED> avisEcheances = etiquettes.Where(o => o.fichiers != null && o.fichiers.Where(y => "PIECE_APPELCOT".Equals(y.codePiece)).Count() == 0).ToList();
                // Starts at the Unix epoch and rises to the latest archive date of a notice
                // outside March 2023. Only notices that have a "PS_AVIS_ECHEANCE" file count
                // toward it.
                DateTime dateTimeMaxAE = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

                if (avisEcheances != null && avisEcheances.Count != 0)
                {
                    int i_compteurAE = 1;
                    foreach (DocumentGED o in avisEcheances)
                    {
                        if (o.fichiers != null && o.fichiers.Count != 0)
                        {
                            FichierDocumentGED fichier = null;
                            // If several files carry the notice code, the last one wins.
                            foreach (FichierDocumentGED y in o.fichiers)
                            {
                                if ("PS_AVIS_ECHEANCE".Equals(y.codePiece))
                                {
                                    fichier = y;
                                }
                            }
                            if (fichier != null)
                            {
                                string libelle = "Avis d'échéance";
                                if (o.dateArchivage != null)
                                {
                                    // Value assumes createDateTime yields a date for any non-null
                                    // archive date.
                                    DateTime dateTime = DateHelper.createDateTime(o.dateArchivage).Value;
                                    // A March 2023 notice gets its own label and does not move the
                                    // cutoff. With notices archived 2022-10-01 and 2023-03-15, the
                                    // cutoff stays 2022-10-01, so a call archived 2023-01-10 is
                                    // still listed.
                                    if (dateTime.Year == 2023 && dateTime.Month == 3)
                                    {
                                        libelle = "Avis de cotisation applicable au 01/04/2023";
                                    }
                                    else if (dateTimeMaxAE <= dateTime)
                                    {
                                        dateTimeMaxAE = dateTime;
                                    }
                                }
                                Document document = new Document
                                {
                                    Code = o.idGed + "-" + fichier.idDocument,
                                    Libelle = libelle,
                                    Millesime = "",
                                    NumeroAffiliation = "",
                                    TypeDocumentJuridique = "",
                                    IsAttestation = false,
                                    IsAttestationAvecBeneficaires = false,
                                    IsAvisEcheance = true,
                                    IsAppelCotisation = false,
                                    IsDecomptePrevoyance = false,
                                    IsDocumentJuridique = false
                                };
                                // Numbering depends on the count of all notice entries, but the
                                // counter advances only for rows actually added. With three
                                // entries, one lacking the notice file, the labels end in " - 1"
                                // and " - 2".
                                if (avisEcheances.Count > 1)
                                {
                                    document.Libelle += " - " + i_compteurAE.ToString();
                                    i_compteurAE++;
                                }

                                ListDocuments.Add(document);
                            }
                        }
                    }
                }

                // Keeps calls archived on or after the cutoff; a null from createDateTime makes
                // the lifted >= false, so undated entries drop out. The kept calls are sorted by
                // the raw dateArchivage value.
                List<DocumentGED> etiquettesAppelCotisations = etiquettes.Where(o => DateHelper.createDateTime(o.dateArchivage) >= dateTimeMaxAE && o.fichiers != null && o.fichiers.Where(y => "PIECE_APPELCOT".Equals(y.codePiece)).Count() != 0).OrderBy(o => o.dateArchivage).ToList();
                if (etiquettesAppelCotisations != null && etiquettesAppelCotisations.Count != 0)
                {
                    int i_compteurAC = 1;
                    foreach (DocumentGED o in etiquettesAppelCotisations)
                    {
                        FichierDocumentGED fichier = null;
                        // fichiers is non-null here because the filter above required it; the last
                        // "PIECE_APPELCOT" file wins.
                        foreach (FichierDocumentGED y in o.fichiers)
                        {
                            if ("PIECE_APPELCOT".Equals(y.codePiece))
                            {
                                fichier = y;
                            }
                        }
                        if (fichier != null)
                        {
                            Document document = new Document
                            {
                                Code = o.idGed + "-" + fichier.idDocument,
                                Libelle = "Appel de cotisations mis à jour",
                                Millesime = "",
                                NumeroAffiliation = "",
                                TypeDocumentJuridique = "",
                                IsAttestation = false,
                                IsAttestationAvecBeneficaires = false,
                                IsAvisEcheance = false,
                                IsAppelCotisation = true,
                                IsDecomptePrevoyance = false,
                                IsDocumentJuridique = false
                            };
                            // Same numbering rule as the notices, counted over the filtered calls.
                            if (etiquettesAppelCotisations.Count > 1)
                            {
                                document.Libelle += " - " + i_compteurAC.ToString();
                                i_compteurAC++;
                            }

                            ListDocuments.Add(document);
                        }
                    }
                }
            }
             catch (TimeoutApplicationException)
            {
                // Rows already added stay visible, and DocumentsVide keeps its previous value.
                UserHelper.LogOut(); IsBusy = false; return;
            }

            IAttestationRestService serviceAttestation = DependencyService.Get<IAttestationRestService>();
            try
            {
                // The attestation step runs only if the notice step did not time out.
                List<AttestationOE> attestations = await serviceAttestation.GetAttestations(UserHelper.numAdherent);
                if (liste != ListDocuments) return;

                IPersonneRestService servicePersonne = DependencyService.Get<IPersonneRestService>();

                if (attestations != null && attestations.Count != 0)
                {
                    foreach (AttestationOE o in attestations)
                    {
                        // An attestation with a person list gives one row per person the person
                        // service finds; unknown persons are skipped, and an empty list adds no
                        // row at all.
                        if (o.personnes != null)
                        {
                            foreach (string personne in o.personnes)
                            {
                                // Awaited one person at a time, with a supersession check after
                                // each call, so a newer load stops this one between lookups.
                                OBVETEC.Entites.Personne.Personne personneAttestation = await servicePersonne.consulterPersonne(personne);
                                if (liste != ListDocuments) return;
                                if (personneAttestation != null)
                                {
                                    Document document = new Document
                                    {
                                        Code = o.code,
                                        Libelle = o.libelle,
                                        IsAttestation = true,
                                        NomPrenomBeneficiaire = personneAttestation.prenom + " " + personneAttestation.nom,
                                        BpuBeneficiaire = personne,
                                        TypeDocumentJuridique = "",
                                        IsAttestationAvecBeneficaires = true,
                                        IsAvisEcheance = false,
                                        IsAppelCotisation = false,
                                        IsDecomptePrevoyance = false,
                                        IsDocumentJuridique = false
                                    };
                                    ListDocuments.Add(document);
                                }
                            }
                        }
                        else
                        {
                            // Without a person list, the attestation becomes a single row with no
                            // beneficiary.
                            Document document = new Document
                            {
                                Code = o.code,
                                Libelle = o.libelle,
                                TypeDocumentJuridique = "",
                                IsAttestation = true,
                                IsAttestationAvecBeneficaires = false,
                                IsAvisEcheance = false,
                                IsAppelCotisation = false,
                                IsDecomptePrevoyance = false,
                                IsDocumentJuridique = false
                            };
                            ListDocuments.Add(document);
                        }
                    }
                }
            }
            catch (TimeoutApplicationException)
            {
                UserHelper.LogOut(); IsBusy = false; return;
            }

            // Computed from the final count, so a load that adds no row for any reason shows the
            // empty message.
            if (ListDocuments.Count == 0)
            {
                DocumentsVide = true;
            }
            else
            {
                DocumentsVide = false;
            }

            IsBusy = false;
        }

        /// <summary>
        /// Every non-null file of every provident statement becomes its own row labelled by the
        /// statement's archive date. A statement with three files gives three rows with the same
        /// label.
        /// </summary>
        private async void LoadDataDecomptesPrevoyanceAsync()
        {
            IsBusy = true;

            ListDocuments = new ObservableCollection<Document>();
            ObservableCollection<Document> liste = ListDocuments;

            ISinistreRestService service = DependencyService.Get<ISinistreRestService>();
            try
            {
                List<DocumentGED> decomptes = await service.GetDecomptesPrevoyance(UserHelper.numAdherent);
                if (liste != ListDocuments) return;
                if (decomptes != null && decomptes.Count != 0)
                {
                    foreach (DocumentGED o in decomptes)
                    {
                        if (o.fichiers != null && o.fichiers.Count != 0)
                        {
                            foreach (FichierDocumentGED y in o.fichiers)
                            {
				                if (y != null)
				                {
                                    Document document = new Document()
                                    {
                                        Code = o.idGed + "-" + y.idDocument,
                                        Libelle = "Document du " + DateHelper.formatDate(o.dateArchivage),
                                        Millesime = "",
                                        NumeroAffiliation = "",
                                        TypeDocumentJuridique = "",
                                        IsAttestation = false,
                                        IsAttestationAvecBeneficaires = false,
                                        IsAvisEcheance = false,
                                        IsAppelCotisation = false,
                                        IsDecomptePrevoyance = true,
                                        IsDocumentJuridique = false
                                    };
                                    ListDocuments.Add(document);
                                }
                            }
                        }
                    }
                }
            }
            catch (TimeoutApplicationException)
            {
                UserHelper.LogOut(); IsBusy = false; return;
            }

            if (ListDocuments.Count == 0)
            {
                DocumentsVide = true;
            }
            else
            {
                DocumentsVide = false;
            }

            IsBusy = false;
        }


        /// <summary>
        /// Builds the rows in a separate list and sorts them before adding, so the bound collection
        /// only ever receives them in their final order.
        /// </summary>
        private async void LoadDataDocumentsJuridiquesAsync()
        {
            IsBusy = true;

            ListDocuments = new ObservableCollection<Document>();
            ObservableCollection<Document> liste = ListDocuments;

            IDocumentJuridiqueRestService service = DependencyService.Get<IDocumentJuridiqueRestService>();
            try
            {
                List<DocumentJuridiqueDisponible> documentsJuridiques = await service.GetDocumentsJuridiquesDisponibles(UserHelper.numAdherent);
                if (liste != ListDocuments) return;

                List<Document> documentsListe = new List<Document>();

                if (documentsJuridiques != null && documentsJuridiques.Count != 0)
                {
                    foreach (DocumentJuridiqueDisponible o in documentsJuridiques)
                    {
                        if (o != null)
                        {
                            // Underscores in the label become spaces. The type label comes from
                            // the resource key "DocumentJuridiqueLibelle_" plus the type, and
                            // IsStatuts marks the STATUTS type.
                            Document document = new Document()
                            {
                                Code = o.nomFichier,
                                Libelle = o.libelle.Replace("_", " "),
                                Millesime = o.millesime,
                                NumeroAffiliation = "",
                                TypeDocumentJuridique = o.type,
                                LibelleTypeDocumentJuridique = AppResources.getValue("DocumentJuridiqueLibelle_" + o.type),
                                IsAttestation = false,
                                IsAttestationAvecBeneficaires = false,
                                IsAvisEcheance = false,
                                IsAppelCotisation = false,
                                IsDecomptePrevoyance = false,
                                IsDocumentJuridique = true,
                                IsStatuts = AppResources.DocumentJuridique_STATUTS.Equals(o.type)
                            };
                            documentsListe.Add(document);
                        }
                    }

                    // Puts RM documents first and LIVRET_JURIDIQUE documents before the remaining
                    // ones; two documents of the same rank compare equal.
                    documentsListe.Sort(delegate (Document x, Document y)
                    {
                        // List.Sort is not stable, so rows of equal rank may not keep the order
                        // the service returned them in.
                        bool xRM = AppResources.DocumentJuridique_RM.Equals(x.TypeDocumentJuridique), yRM = AppResources.DocumentJuridique_RM.Equals(y.TypeDocumentJuridique);
                        bool xLivret = AppResources.DocumentJuridique_LIVRET_JURIDIQUE.Equals(x.TypeDocumentJuridique), yLivret = AppResources.DocumentJuridique_LIVRET_JURIDIQUE.Equals(y.TypeDocumentJuridique);
                        if (xRM != yRM) return xRM ? -1 : 1;
                        else if (xLivret != yLivret) return xLivret ? -1 : 1;
                        else return 0;
                    });

                    // Added one by one, so the bound collection raises one add notification per
                    // row.
                    documentsListe.ForEach(ListDocuments.Add);
                }
            }
            catch (TimeoutApplicationException)
            {
                UserHelper.LogOut(); IsBusy = false; return;
            }

            if (ListDocuments.Count == 0)
            {
                DocumentsVide = true;
            }
            else
            {
                DocumentsVide = false;
            }

            IsBusy = false;
        }

        /// <summary>
        /// Shared by all cells and never reset between loads, so the alternation follows the order
        /// in which cells appear, not their position in the list.
        /// </summary>
        bool switchColor = false;
        public void Cell_OnAppearing(object sender, EventArgs e)
        {
            // The cast requires the handler to be attached only to ViewCell appearing events.
            ViewCell viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                // A cell already painted one of the two greys keeps its colour, so a cell that
                // appears again is not repainted and does not flip the toggle.
                if (!viewCell.View.BackgroundColor.Equals(Color.FromHex("#E3E3E3")) && !viewCell.View.BackgroundColor.Equals(Color.FromHex("#EEEEEE")))
                {
                    if (switchColor)
                    {
                        switchColor = false;
                        viewCell.View.BackgroundColor = Color.FromHex("#EEEEEE");
                    }
                    else
                    {
                        switchColor = true;
                        viewCell.View.BackgroundColor = Color.FromHex("#E3E3E3");
                    }
                }
            }
        }
    }
}
