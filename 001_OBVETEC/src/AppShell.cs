using OBVETEC.Pages;
using System;
using Xamarin.Forms;

namespace OBVETEC
{
    /// <summary>
    /// Navigation de l'application : le menu latéral (pages racines « //route ») et les routes des
    /// pages ouvertes par-dessus.
    /// </summary>
    public class AppShell : Shell
    {
        #region Constructors

        public AppShell()
        {
            FlyoutBehavior = FlyoutBehavior.Flyout;

            Ajouter("HamburgerMenuAccueil", "accueil", typeof(MenuPage));
            Ajouter("HamburgerMenuContrat", "contrat", typeof(ContratPage));
            Ajouter("HamburgerMenuRemboursements", "remboursement", typeof(RemboursementPage));
            Ajouter("HamburgerMenuSuiviDemandes", "suivi_demandes", typeof(SuiviDemandes));
            Ajouter("HamburgerMenuJustificatif", "justificatif", typeof(TransmettreDocumentPage));
            Ajouter("HamburgerMenuInformationsPersonnelles", "informations_personnelles", typeof(InformationsPersonnellesPage));
            Ajouter("HamburgerMenuPraticien", "professionnel_sante", typeof(ProfessionnelSantePage));
            Ajouter("HamburgerMenuNousEcrire", "nous_ecrire", typeof(NousEcrirePage));
            Ajouter("HamburgerMenuPreventionPlurielle", "prevention_plurielle", typeof(PreventionPluriellePage));
            Ajouter("HamburgerMenuMentionsLegales", "mentions_legales", typeof(MentionLegalePage));
            Ajouter("HamburgerMenuDonneesPersonnelles", "donnees_personnelles", typeof(DonneesPersonnellesPage));
            Ajouter("HamburgerMenuInformationsCookies", "informations_cookies", typeof(InformationsCookiesPage));

            Routing.RegisterRoute("login", typeof(AuthentificationPage));
            Routing.RegisterRoute("carte_tp", typeof(CarteTPPage));
            Routing.RegisterRoute("documents", typeof(DocumentsPage));
            Routing.RegisterRoute("documents_pdf_viewer", typeof(DocumentsPdfViewerPage));
            Routing.RegisterRoute("informations_modal_coordonnees", typeof(InformationsModalCoordonnees));
            Routing.RegisterRoute("informations_modal_banque", typeof(InformationsModalBanque));
            Routing.RegisterRoute("remboursement_detail", typeof(RemboursementDetailPage));
            Routing.RegisterRoute("remboursement_prevoyance_detail", typeof(RemboursementPrevoyanceDetailPage));
            Routing.RegisterRoute("remboursement_releves_mensuels", typeof(RemboursementRelevesMensuels));
            Routing.RegisterRoute("pdf_viewer", typeof(PdfViewerPage));
            Routing.RegisterRoute("transmettre_document", typeof(TransmettreDocumentPage));
            Routing.RegisterRoute("informations_reset_mdp", typeof(InformationsResetMdp));
            Routing.RegisterRoute("reseau_santeclair", typeof(ReseauSanteClairWebView));
        }

        #endregion

        #region Methods

        private void Ajouter(string cleTitre, string route, Type page)
        {
            Items.Add(new FlyoutItem
            {
                Title = AppResources.getValue(cleTitre)?.Trim(),
                Route = route + "_item",
                Items = { new ShellContent { Route = route, ContentTemplate = new DataTemplate(page) } }
            });
        }

        #endregion
    }
}
