/*
 * Displays monthly statements one at a time as PDFs. When Shell applies the getChangePeriode
 * query, the page reads the statement list and starting row from a shared model. It keeps only
 * statements flagged NoRemboursement, then downloads the PDF of the chosen month as base64 into
 * the viewer. The chevrons move the shared numeroLigneReleve index and start a new download. Back
 * navigation returns ParentSelectedPeriode to the list page. The mail button emails the shown
 * month to the user's address.
 */
using System;
using System.Collections.Generic;
using OBVETEC.Control;
using OBVETEC.Entites;
using OBVETEC.Entites.Exceptions;
using OBVETEC.Services;
using OBVETEC.Tools;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [QueryProperty("GetChangePeriode", "getChangePeriode")]
    public partial class PdfViewerPage : ContentPage
    {
        public ReleveMensuel ReleveMensuel { get; set; }

        /// <summary>
        /// Index into relevesAAfficher, the filtered list, not into allReleves.
        /// </summary>
        private int numeroLigneReleve;
        public string ParentSelectedPeriode { get; set; }

        /// <summary>
        /// Both flags stay false until Change_Periode has built the list. With 3 statements and
        /// index 2, IsNotFirst is true and IsNotLast is false.
        /// </summary>
        public bool IsNotFirst
        {
            get { return relevesAAfficher != null && numeroLigneReleve > 0; }
        }

        public bool IsNotLast
        {
            get { return relevesAAfficher != null && numeroLigneReleve < relevesAAfficher.Count - 1; }
        }

        private IList<ReleveMensuel> relevesAAfficher;
        private IList<ReleveMensuel> allReleves;

        /// <summary>
        /// Shell calls this setter when the query parameter arrives. The value itself is ignored,
        /// and everything comes from the shared model.
        /// </summary>
        public string GetChangePeriode
        {
            set
            {
                PdfViewerPageModel model = PdfViewerPageModel.SharedModel();
                Change_Periode(model.ListViewItems, model.numLigne);
                ParentSelectedPeriode = model.ParentSelectedPeriode;
            }
        } 

        public PdfViewerPage()
        {
            // The page is its own binding source, so the OnPropertyChanged calls below refresh the
            // XAML bindings.
            BindingContext = this;
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // The back button opens the flyout instead of popping the page.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                Command = new Command(() =>
                {
                    Shell.Current.FlyoutIsPresented = true;
                })
            });
        }

        public void Change_Periode(IList<ReleveMensuel> releves, int numeroLigne)
        {
            IsBusy = true;
            allReleves = releves;
            // The list is rebuilt on each call, so statements from an earlier period do not
            // remain.
            relevesAAfficher = new List<ReleveMensuel>();
            foreach(ReleveMensuel releveMensuel in allReleves)
            {
                if (releveMensuel.NoRemboursement)
                {
                    relevesAAfficher.Add(releveMensuel);
                }
            }
            Change_ReleveMensuelAsync(numeroLigne);
        }

        /// <summary>
        /// This is async void, so callers return before the download finishes. Several downloads
        /// can run at once when the chevrons are tapped quickly.
        /// </summary>
        public async void Change_ReleveMensuelAsync(int nouveauNumeroLigneReleve)
        {
            IsBusy = true;
            numeroLigneReleve = nouveauNumeroLigneReleve;
            // The flags are raised before the download, so the chevrons update at once.
            OnPropertyChanged("IsNotFirst");
            OnPropertyChanged("IsNotLast");
            if (relevesAAfficher.Count != 0)
            {
                ReleveMensuel = relevesAAfficher[numeroLigneReleve];
                OnPropertyChanged("ReleveMensuel");
                // The range covers the whole month. For month 2 of a leap year, the start is day 1
                // and the end is day 29, after adding one month and subtracting one day.
                var currentDate = new DateTime(ReleveMensuel.Annee,ReleveMensuel.Mois,1);
                var EndDate = currentDate.AddMonths(1);
                EndDate = EndDate.AddDays(-1);
                IDecompteRestService decompteRestService = DependencyService.Get<IDecompteRestService>();
                string pdf = null;
                try
                {
                    pdf = await decompteRestService.GetBase64PDFAsync(UserHelper.numAdherent, UserHelper.Contrat.numContrat, currentDate, EndDate);
                }
                catch (TimeoutApplicationException)
                {
                    // On a timeout the session ends, and the viewer keeps its previous content.
                    UserHelper.LogOut();
                    IsBusy = false;
                    return;
                }
                // A later chevron tap has moved on: its own download sets the viewer.
                if (numeroLigneReleve != nouveauNumeroLigneReleve)
                {
                    return;
                }
                // A null result leaves the previously shown PDF in place.
                if (pdf != null)
                {
                    pdfWebView.PdfBase64 = pdf;
                }
            }
            // Busy is also cleared when the filtered list is empty.
            IsBusy = false;
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // On leaving the page, the native helper removes the statement file.
            DependencyService.Get<INativeMethods>().RemoveFileReleveMensuel();
        }

        public async void Click_Back(Object sender, EventArgs e)
        {
            // The stored period goes back as a query parameter, so the list page can restore its
            // selection.
            await Shell.Current.GoToAsync("remboursement_releves_mensuels?getSelectedPeriode=" + ParentSelectedPeriode);
        }

        public void Click_RelevePrecedant(Object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-mes-releves-mensuel", "clic", "melrono-chevron-gauche-releves-mensuels | ecran-mes-releves-mensuels");
            // Steps one row back in the filtered list and starts that statement's download.
            Change_ReleveMensuelAsync(numeroLigneReleve-1);
        }

        public void Click_ReleveSuivant(Object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-mes-releves-mensuel", "clic", "melrono-chevron-droit-releves-mensuels | ecran-mes-releves-mensuels");
            // Steps one row forward in the filtered list and starts that statement's download.
            Change_ReleveMensuelAsync(numeroLigneReleve + 1);
        }

        public async void Click_SendMail(Object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-mes-releves-mensuel", "envoi", "melrono-picto-email | ecran-mes-releves-mensuels");
            // With no statement shown there is nothing to send.
            if (ReleveMensuel == null)
            {
                return;
            }
            IsBusy = true;
            
            // Reloads the personal details first, so the email read on the next line is current.
            await UserHelper.chargerInformationsPersonnelles(UserHelper.loggedPersonne.bpu);
            string email = UserHelper.mailLoggedPersonne;
            var currentDate = new DateTime(ReleveMensuel.Annee, ReleveMensuel.Mois,1);
            var EndDate = currentDate.AddMonths(1);
            EndDate = EndDate.AddDays(-1);
            IDecompteRestService decompteRestService = DependencyService.Get<IDecompteRestService>();
            bool isSend=false;
            // A null or empty email skips sending, which leaves isSend false and leads to the
            // error alert.
            if (email != null && email.Length != 0)
            {
                try
                {
                    isSend = await decompteRestService.SendRelevePDFAsync(UserHelper.numAdherent, UserHelper.Contrat.numContrat, UserHelper.loggedPersonne.bpu,UserHelper.loggedPersonne.id.valeur, currentDate, EndDate, null, email);
                }
                catch (TimeoutApplicationException)
                {
                    UserHelper.LogOut();
                    IsBusy = false;
                    return;
                }

            }
            // Busy is cleared before the alert is shown.
            IsBusy = false;
            if (isSend)
            {
                await DisplayAlert("Succès", "Votre relevé a été envoyé sur " + email + ".", AppResources.OK);
            }
            else
            {
                await DisplayAlert("Erreur", "Une erreur s'est produite, veuillez réessayer ultérieurement.", AppResources.OK);
            }   
        }
    }
}
