/*
 * Runs a contact form where the user picks a request type, writes a subject and a message, and
 * sends it as one exchange through the IEchangeRestService obtained from DependencyService. A
 * fixed map turns each type label shown in the picker into the code sent to the service. Each time
 * the page appears, OnAppearing rebuilds the picker list from that map and puts placeholder text
 * back into both editors. The editors show their placeholder as real text, so the focus handlers
 * and the send check both compare against the placeholder strings.
 */
using OBVETEC.Control;
using OBVETEC.Entites;
using OBVETEC.Entites.Exceptions;
using OBVETEC.Services;
using OBVETEC.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    public partial class NousEcrirePage : ContentPage
    {

        /// <summary>
        /// Backing list for the picker, filled from the keys of DictionnaryToDisplay.
        /// </summary>
        ObservableCollection<String> listTypesDemandes;
        /// <summary>
        /// Raises change notification because the page is its own BindingContext, so bindings to
        /// this property see each new list.
        /// </summary>
        public ObservableCollection<String> ListTypesDemandes
        {
            get { return listTypesDemandes; }
            set
            {
                listTypesDemandes = value;
                OnPropertyChanged(nameof(ListTypesDemandes));
            }
        }

        /// <summary>
        /// Maps each label shown in the picker to the type code sent with the exchange. The default
        /// label maps to null.
        /// </summary>
        Dictionary<string, string> DictionnaryToDisplay;

        /// <summary>
        /// Sets the binding context and fills the map before InitializeComponent, so the map exists
        /// before OnAppearing runs. The back button opens the flyout menu instead of going back a
        /// page.
        /// </summary>
        public NousEcrirePage()
        {
            BindingContext = this; 
            loadData();
            NavigationPage.SetHasNavigationBar(this, false);            
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                Command = new Command(() =>
                {
                    Shell.Current.FlyoutIsPresented = true;
                })
            });
            InitializeComponent();
        }

        /// <summary>
        /// Resets the whole form each time the page is shown. The list is rebuilt from the map's
        /// keys, index 0 is selected, and both editors get their placeholder text in the lighter
        /// colour used for an unselected field.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ListTypesDemandes = new ObservableCollection<String>(DictionnaryToDisplay.Keys);
            pickerTypeDemande.SelectedIndex = 0;
            pickerTypeDemande.SelectedItem = ListTypesDemandes[0];
            ObjetDemande.Text = AppResources.NousEcrireObjetPlaceholder;
            ObjetDemande.TextColor = (Color)Application.Current.Resources["VioletLegerChampNonSelectionneOBVETEC"];
            Message.Text = AppResources.NousEcrireMessagePlaceholder;
            Message.TextColor = (Color)Application.Current.Resources["VioletLegerChampNonSelectionneOBVETEC"];
            OnPropertyChanged("pickerTypeDemande");
            OnPropertyChanged("ObjetDemande");
            OnPropertyChanged("Message");
        }

        /// <summary>
        /// Reads the IncidentHelper flag on each get and raises no change notification.
        /// </summary>
        public bool IsNousEcrireIndisponible { get { return IncidentHelper.Nous_Ecrire; } }

        /// <summary>
        /// The first entry pairs the default label with a null code, and the send check rejects
        /// that label. Labels must be unique, because Dictionary.Add throws when a key is already
        /// present.
        /// </summary>
        public void loadData()
        {
            Dictionary<string, string> typeEnum = new Dictionary<string, string>();
            typeEnum.Add(AppResources.NousEcrirePageObjetDefaut, null);
            typeEnum.Add("Votre dossier action sociale", "ACTION_SOCIALE");
            typeEnum.Add("Votre dossier caution immobilière", "CAUTION_IMMO");
            typeEnum.Add("Le changement de vos coordonnées", "CHANGEMENT_COORD");
            typeEnum.Add("Le suivi de vos devis ou de vos prises en charge", "SUIVI_PRISE_EN_CHARGE");
            typeEnum.Add("La gestion de votre contrat santé", "CONTRAT_SANTE");
            typeEnum.Add("La gestion de votre contrat prévoyance", "CONTRAT_PREVOYANCE");
            typeEnum.Add("Vos indemnités Prévoyance (maintien de salaire, itt, ...)", "INDEMNITE_PREVOYANCE");
            typeEnum.Add("Le remboursement d'Intériale pour une prestation santé", "REMBOURSEMENT_SANTE");
            typeEnum.Add("Le remboursement de la Sécurité Sociale", "REMBOURSEMENT_SECU");
            typeEnum.Add("Modalités de résiliation", "RADIATION");
            typeEnum.Add("Votre recouvrement", "RECOUVREMENT");
            typeEnum.Add("Le site internet ou votre espace adhérent", "WEB");
            DictionnaryToDisplay = typeEnum;
        }

        private async void Button_Retour_Clicked(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("//accueil");
        }

        /// <summary>
        /// Checks the form, builds the exchange, and posts it by one of two service calls. It shows
        /// a success or an error alert and clears IsBusy on every exit path.
        /// </summary>
        private async void Button_Valider_Clicked(object sender, EventArgs e)
        {
            IsBusy = true;

            try
            {
                // Placeholder text counts as empty, because the editors hold it as their real
                // text. Rejecting the default label here means the code looked up later is never
                // null.
                if (string.IsNullOrEmpty(pickerTypeDemande.SelectedItem.ToString())
                    || string.IsNullOrEmpty(ObjetDemande.Text) || string.IsNullOrWhiteSpace(ObjetDemande.Text)
                    || AppResources.NousEcrireObjetPlaceholder.Equals(ObjetDemande.Text.Trim())
                    || string.IsNullOrWhiteSpace(Message.Text) || AppResources.NousEcrireMessagePlaceholder.Equals(Message.Text.Trim())
                    || AppResources.NousEcrirePageObjetDefaut.Equals(pickerTypeDemande.SelectedItem.ToString().Trim()))
                {
                    IsBusy = false;
                    await DisplayAlert(
                        "Erreur",
                        "Merci de saisir un type, un objet et un message.", AppResources.OK);
                    return;
                }
                // Builds an exchange holding one message. Both timestamps use local time in the
                // "yyyy-MM-ddTHH:mm:ss" form, with no time zone.
                EchangeOE echange = new EchangeOE();
                MessageOE message = new MessageOE();
                message.codeEmetteur = "APP_MOBILE";
                message.texte = Message.Text.Trim();
                message.dateCreation = string.Format("{0:yyyy-MM-ddTHH:mm:ss}", DateTime.Now);
                echange.messages = new List<MessageOE>();
                echange.messages.Add(message);
                echange.objet = ObjetDemande.Text.Trim();
                echange.bpuPersonne = UserHelper.loggedPersonne.bpu;
                echange.dateEchange = string.Format("{0:yyyy-MM-ddTHH:mm:ss}", DateTime.Now);
                // Finds the selected label's code, for example "Votre recouvrement" gives
                // "RECOUVREMENT".
                echange.type = this.DictionnaryToDisplay[pickerTypeDemande.SelectedItem.ToString()];

                bool res = false;
                IEchangeRestService echangeService = DependencyService.Get<IEchangeRestService>();
                try
                {
                    // When UserHelper's check is true, every type except "WEB" goes through the
                    // enriched call, which also sends the member number, last name and first name.
                    // Otherwise it goes through the plain PostEchangeAsync.
                    if (UserHelper.IsGrasSavoye() && !"WEB".Equals(echange.type))
                    {
                        EchangeEnrichi echangeEnrichi = new EchangeEnrichi(echange);
                        echangeEnrichi.numAdherent = UserHelper.NumAdherent;
                        echangeEnrichi.nom = UserHelper.loggedPersonne.nom;
                        echangeEnrichi.prenom = UserHelper.loggedPersonne.prenom;
                        res = await echangeService.PostEchangeGrasSavoyeAsync(echangeEnrichi);
                    }
                    else
                    {
                        res = await echangeService.PostEchangeAsync(echange);
                    }
                }
                catch (TimeoutApplicationException)
                {
                    UserHelper.LogOut();
                    IsBusy = false;
                    return;
                }

                IsBusy = false;

                // On success the alert is awaited before navigating, so the user sees it before
                // the page changes.
                if (res)
                {
                    await DisplayAlert(
                        "Information",
                        "Votre message a bien été envoyé. Nous vous répondrons dans les plus brefs délais.",
                        "OK");
                    // Pour eviter le retour après envoi de demande
                    await Shell.Current.GoToAsync("//contrat");
                }
                else
                {
                    await DisplayAlert(
                        AppResources.ErrorTitreMessageErreur,
                        "Une erreur est survenue lors de la sauvegarde. Veuillez vérifier votre connexion et réessayer plus tard.",
                        "OK");
                }
            }
            catch (Exception)
            {
                IsBusy = false;
                await DisplayAlert(
                        AppResources.ErrorTitreMessageErreur,
                        "Une erreur est survenue lors de la sauvegarde. Veuillez vérifier votre connexion et réessayer plus tard.",
                        "OK");
            }
        }

        /// <summary>
        /// Asks the service for a label-to-code map. On timeout it logs the user out and returns
        /// null, so callers must handle null.
        /// </summary>
        async private System.Threading.Tasks.Task<Dictionary<string, string>> GetDictionnaryToDisplay()
        {
            IEchangeRestService echangeService = DependencyService.Get<IEchangeRestService>();
            try
            {
                return await echangeService.consulterTypeDemande();
            }
            catch (TimeoutApplicationException)
            {
                UserHelper.LogOut();
                return null;
            }
        }

        /// <summary>
        /// Navigates to the same route as Button_Retour_Clicked.
        /// </summary>
        public async void Click_Back(System.Object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("//accueil");
        }

        /// <summary>
        /// Clears the placeholder only if the text matches it exactly, then switches to the normal
        /// text colour. The analytics event is logged on every focus, whether or not anything was
        /// cleared.
        /// </summary>
        void ObjetEditor_Focused(object sender, FocusEventArgs e)
        {

            if (ObjetDemande.Text.Equals(AppResources.NousEcrireObjetPlaceholder))
            {
                ObjetDemande.Text = "";
                ObjetDemande.TextColor = (Color)Application.Current.Resources["VioletLegerOBVETEC"];
            }

            AnalyticsHelper.trackEvent(
                    "melrono-nous-ecrire",
                    "clic",
                    "melrono-objet | ecran-nous-ecrire");
        }

        /// <summary>
        /// Puts the placeholder back when the field is left blank or holds only whitespace. The
        /// send check then treats it as empty.
        /// </summary>
        void ObjetEditor_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(ObjetDemande.Text))
            {
                ObjetDemande.Text = AppResources.NousEcrireObjetPlaceholder;
                ObjetDemande.TextColor = (Color)Application.Current.Resources["VioletLegerChampNonSelectionneOBVETEC"];
            }
        }

        /// <summary>
        /// Works like the subject handler for the message editor, with its own placeholder and
        /// analytics label.
        /// </summary>
        void MessageEditor_Focused(object sender, FocusEventArgs e)
        {
            if (Message.Text.Equals(AppResources.NousEcrireMessagePlaceholder))
            {
                Message.Text = "";
                Message.TextColor = (Color)Application.Current.Resources["VioletLegerOBVETEC"];
            }

            AnalyticsHelper.trackEvent(
                    "melrono-nous-ecrire",
                    "clic",
                    "melrono-message | ecran-nous-ecrire");
        }

        /// <summary>
        /// Puts the message placeholder back when the field is left blank, in the unselected
        /// colour.
        /// </summary>
        void MessageEditor_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(Message.Text))
            {
                Message.Text = AppResources.NousEcrireMessagePlaceholder;
                Message.TextColor = (Color)Application.Current.Resources["VioletLegerChampNonSelectionneOBVETEC"];
            }
        }

        /// <summary>
        /// Logs an analytics event each time the picker selection changes to a non-null item.
        /// </summary>
        void pickerTypeDemande_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Replacing the list of types raises the event with nothing selected.
            if (pickerTypeDemande.SelectedItem == null) return;
            String objet = pickerTypeDemande.SelectedItem.ToString();

            // The event label is built from the type label, lower-cased with spaces turned into
            // hyphens, e.g. "Votre recouvrement" gives
            // "melrono-liste-deroulante-votre-recouvrement".
            AnalyticsHelper.trackEvent(
                "melrono-nous-ecrire",
                "clic",
                "melrono-liste-deroulante-" + objet.ToLower().Replace(" ", "-") + " | ecran-nous-ecrire");
        }
    }
}
