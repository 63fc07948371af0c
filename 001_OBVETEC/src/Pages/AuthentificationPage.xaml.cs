/*
 * Drives the login screen. The constructor reads any remembered identifier and name from
 * Application.Current.Properties to choose between a first-login layout and a reconnection layout,
 * then binds the page to itself so the XAML reads the bindable properties declared here. The
 * password is typed on a shuffled on-screen digit pad. Click_Connection checks the identifier,
 * calls UserHelper.logIn, then either saves or clears the remembered keys before going to the home
 * route. Each time the page appears, a list of unavailability notices is fetched and the first one
 * not yet dismissed is shown; dismissing it stores its id as a property key. IsBusy blocks the tap
 * handlers while a login is running.
 */
using OBVETEC.Entites;
using OBVETEC.Services;
using OBVETEC.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace OBVETEC.Pages
{
    public partial class AuthentificationPage : ContentPage
    {

        private bool _isFirstConnexion;

        private bool _isReconnexion;

        private bool _hasSeenInformationMdp;

        /// <summary>
        /// Always the inverse of IsReconnexion. The constructor and Tap_Edit set the two together
        /// so the XAML shows exactly one of the two layouts.
        /// </summary>
        public bool IsFirstConnexion
        {
            get { return _isFirstConnexion; }
            set
            {
                _isFirstConnexion = value;
                OnPropertyChanged(nameof(IsFirstConnexion));
            }
        }

        public bool IsReconnexion
        {
            get { return _isReconnexion; }
            set
            {
                _isReconnexion = value;
                OnPropertyChanged(nameof(IsReconnexion));
            }
        }

        /// <summary>
        /// Becomes true once the password-reset notice has been closed. The constructor restores it
        /// from the "notifResetMdpAlmerys" property key, so the notice is shown only until it is
        /// first dismissed.
        /// </summary>
        public bool HasSeenInformationMdp
        {
            get { return _hasSeenInformationMdp; }
            set
            {
                _hasSeenInformationMdp = value;
                OnPropertyChanged(nameof(HasSeenInformationMdp));
            }
        }

        private string _identite;

        /// <summary>
        /// The setter also raises HasIdentite, because that property is computed from Identite and
        /// its bindings would otherwise not refresh.
        /// </summary>
        public string Identite
        {
            get { return _identite; }
            set
            {
                _identite = value;
                OnPropertyChanged(nameof(Identite));
                OnPropertyChanged(nameof(HasIdentite));
            }
        }

        public bool HasIdentite => !string.IsNullOrWhiteSpace(Identite);


        private string _email;

        public string Email
        {
            get { return _email; }
            set
            {
                _email = value;
                OnPropertyChanged(nameof(Email));
            }
        }

        /// <summary>
        /// Holds the full list of notices fetched by ChargerIndisposMain, while IndispoMain holds
        /// the one notice picked from it for display.
        /// </summary>
        private List<IndispoMain> _indisposMain;

        public List<IndispoMain> IndisposMain
        {
            get { return _indisposMain; }
            set
            {
                _indisposMain = value;
                OnPropertyChanged(nameof(IndisposMain));
            }
        }

        private IndispoMain _indispoMain;
        public IndispoMain IndispoMain
        {
            get { return _indispoMain; }
            set
            {
                _indispoMain = value;
                OnPropertyChanged(nameof(IndispoMain));
            }
        }

        private bool _isIndispoMain;
        public bool IsIndispoMain
        {
            get { return _isIndispoMain; }
            set
            {
                _isIndispoMain = value;
                OnPropertyChanged(nameof(IsIndispoMain));
            }
        }

        public AuthentificationPage()
        {
            Shell.SetNavBarIsVisible(this, false);
            Shell.SetTabBarIsVisible(this, false);
            Shell.SetFlyoutBehavior(this, FlyoutBehavior.Disabled);

            IsIndispoMain = false;

            // The page is its own binding source, so every OnPropertyChanged call here updates the
            // XAML directly.
            BindingContext = this;

            IsReconnexion = false;
            // An "email" key exists only if a previous successful login was made with the
            // memorisation switch on. Its presence turns the page into reconnection mode, with the
            // stored identifier shown instead of an entry field.
            if (Application.Current.Properties.ContainsKey("email"))
            {
                IsReconnexion = true;
                Email = (Application.Current.Properties["email"] as string).ToLower();
            }

            // Builds "prenom nom" from whichever keys exist. Prenom P and nom N give "P N", only N
            // gives "N", and neither gives an empty string, so HasIdentite is false.
            Identite = string.Empty;
            if (Application.Current.Properties.ContainsKey("prenom"))
            {
                Identite = Identite + (Application.Current.Properties["prenom"] as string);
            }
            if (Application.Current.Properties.ContainsKey("nom"))
            {
                if (!Identite.Equals(string.Empty))
                {
                    Identite = Identite + " ";
                }

                Identite = Identite + (Application.Current.Properties["nom"] as string);
            }

            IsFirstConnexion = !IsReconnexion;

            // Must run before memorisationSwitch and GPinPad are used below, because those named
            // elements exist only after the XAML is loaded.
            InitializeComponent();

            if (IsReconnexion)
            {
                this.memorisationSwitch.IsToggled = true;
            }

            GeneratePinPad();

            HasSeenInformationMdp = Application.Current.Properties.ContainsKey("notifResetMdpAlmerys");
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);

            // Only Android needs this width adjustment.
            if (Device.RuntimePlatform != Device.Android) return;

            // A width of -1 means the element has not been measured yet, so nothing is adjusted
            // before the first layout pass.
            if (this.buttonTmp.Width != -1 && this.GridTmp.Width != -1)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    var lastWidth = -1d;
                    // Pads the button text with one space on each side per pass until the button
                    // is at least as wide as the grid. It stops early if a pass leaves the
                    // measured width unchanged, which prevents an endless loop when ForceLayout
                    // does not re-measure the button synchronously.
                    while (this.buttonTmp.Width < this.GridTmp.Width && (lastWidth == -1 || lastWidth != this.buttonTmp.Width))
                    {
                        lastWidth = this.buttonTmp.Width;
                        var text = " " + buttonTmp.Text + " ";
                        buttonTmp.Text = text;
                        GridTmp.ForceLayout();
                    }
                });
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Leaves IsBusy false every time the page appears, so the guards in the handlers start
            // unblocked.
            IsBusy = true;
            IsBusy = false;
            ChargerIndisposMain();
        }

        /// <summary>
        /// Affiche la première indisponibilité en cours que le membre n'a pas masquée.
        /// </summary>
        private async void ChargerIndisposMain()
        {
            try
            {
                // On any failure the method returns early, so the current notice state is kept
                // unchanged.
                IndisposMain = await DependencyService.Get<IAppMobileRestService>().GetIndisposMain();
            }
            catch (Exception)
            {
                return;
            }
            // A notice counts as dismissed when its id is a key in Properties, as written by
            // UndisplayIndispoMain. The first notice without such a key is chosen, or null if the
            // list is null or every notice is dismissed.
            IndispoMain = IndisposMain?.FirstOrDefault(i => !Application.Current.Properties.ContainsKey(i.id));
            IsIndispoMain = IndispoMain != null;
        }

        /// <summary>
        /// Génère les pin pad du clavier virtuel
        /// </summary>
        void GeneratePinPad()
        {
            // Shuffles the digits 0 to 9 by sorting them on random keys, then writes one digit
            // into each of the first ten children of GPinPad. Those children must be Buttons, and
            // there must be at least ten of them, or the cast or the indexer fails.
            List<int> list = new List<int>();

            for (int i = 0; i < 10; i++)
            {
                list.Add(i);
            }

            Random rnd = new Random();
            int index = 0;
            foreach (int item in list.OrderBy(item => rnd.Next()))
            {
                ((Button)GPinPad.Children[index]).Text = item.ToString();
                index++;
            }
        }

        void OnButtonClicked(object sender, EventArgs e)
        {
            Button btn = (Button)sender;
            // Each pad button appends its own label, so the password is the sequence of digit
            // labels tapped, whatever their current positions.
            passwordEntry.Text = passwordEntry.Text + btn.Text;
        }

        public void Click_FermerPopup_Mdp(object sender, EventArgs e)
        {
            HasSeenInformationMdp = true;
            // Sets the key in memory only. It is written to storage the next time the properties
            // are saved.
            Application.Current.Properties["notifResetMdpAlmerys"] = true;
        }

        /// <summary>
        /// Permet d'effecturer un connection utilisateur
        /// </summary>
        public async void Click_Connection(object sender, EventArgs e)
        {
            // Ignores repeated taps while a login attempt is still running.
            if (IsBusy) return;

            var login = emailEntry.Text;
            var pwd = passwordEntry.Text;

            // In reconnection mode the identifier entry is hidden, so the remembered identifier is
            // used instead.
            if (IsReconnexion)
            {
                login = Email;
            }

            // Whitespace-only input counts as empty, but the values are passed on untrimmed.
            if (login == null || pwd == null || login.Trim().Length == 0 || pwd.Trim().Length == 0)
            {
                await DisplayAlert(AppResources.ErrorTitreMessageErreurConnexion, AppResources.AuthentificationAlertMessageEmailMotDePasseConnection, AppResources.OK);
                return;
            }

            // The pattern requires exactly one letter followed by seven digits, e.g. "A1234567".
            var pattern = "^([A-Z][0-9][0-9][0-9][0-9][0-9][0-9][0-9])$";
            if (!Regex.IsMatch(login, pattern, RegexOptions.IgnoreCase))
            {
                await DisplayAlert(AppResources.ErrorTitreMessageErreurConnexion, AppResources.AuthentificationAlertMessagePatternLoginConnection, AppResources.OK);
                return;
            }

            AnalyticsHelper.trackEvent("melrono-identification", "clic", "melrono-bouton-connexion | ecran-identification");

            IsBusy = true;
            try
            {
                // A non-null message other than "LAMIE" counts as success. A null message gets the
                // generic credentials error, and "LAMIE" gets its own error text.
                var message = await UserHelper.logIn(login, pwd);

                if (message != null && !"LAMIE".Equals(message))
                {
                    if (memorisationSwitch.IsToggled)
                    {
                        // Stored in lower case. Since the pattern check ignores case, "A1234567"
                        // is remembered as "a1234567".
                        Application.Current.Properties["email"] = login.ToLower();

                        if (UserHelper.loggedPersonne != null)
                        {

                            if (UserHelper.loggedPersonne.nom != null)
                            {
                                Application.Current.Properties["nom"] = UserHelper.loggedPersonne.nom.ToUpper();
                            }
                            if (UserHelper.loggedPersonne.prenom != null)
                            {
                                // Capitalizes the first letter and lowers the rest, so "jEAN"
                                // becomes "Jean".
                                Application.Current.Properties["prenom"] = UserHelper.loggedPersonne.prenom.ToCharArray()[0].ToString().ToUpper() + UserHelper.loggedPersonne.prenom.Substring(1).ToLower();
                            }
                        }
                    }
                    else
                    {
                        // With the switch off, all remembered keys are removed, so the next visit
                        // starts in first-login mode.
                        Application.Current.Properties.Remove("email");
                        Application.Current.Properties.Remove("nom");
                        Application.Current.Properties.Remove("prenom");
                    }
                    // Saves the properties before navigating, so the remembered or cleared state
                    // is persisted.
                    await Application.Current.SavePropertiesAsync();
                    IsBusy = false;
                    await Shell.Current.GoToAsync("//accueil");
                }
                else
                {
                    IsBusy = false;
                    var messageErreur = AppResources.ErrorMessageVerifierEmailMotDePasse;

                    if ("LAMIE".Equals(message))
                    {
                        messageErreur = AppResources.ErrorMessageConnexionLAMIE;
                    }

                    await DisplayAlert(AppResources.ErrorTitreMessageErreurConnexion, messageErreur, AppResources.OK);
                    // After a failed attempt the digit layout is reshuffled and the partial
                    // password is cleared.
                    GeneratePinPad();
                    passwordEntry.Text = string.Empty;
                }
            }
            catch (InvalidOperationException i)
            {
                IsBusy = false;
                await DisplayAlert(AppResources.ErrorTitreMessageErreur, i.Message, AppResources.OK);
            }
            catch (Exception ex)
            {
                IsBusy = false;
                await DisplayAlert(AppResources.ErrorTitreMessageErreur, ex.Message, AppResources.OK);
            }
            IsBusy = false;
        }

        private async Task<bool> DisplayBrowser(string url)
        {
            // Count() here is the LINQ count of characters, so an empty string is rejected the
            // same way as null.
            if (url == null || url.Count() == 0)
            {
                await DisplayAlert("Erreur", "Une erreur s'est produite, veuillez réessayer ultérieurement.", AppResources.OK);
                return false;
            }

            try
            {
                // A malformed url makes the Uri constructor throw, which reaches the same catch
                // and alert as a failure to open the browser.
                await Browser.OpenAsync(new Uri(url), BrowserLaunchMode.SystemPreferred);
                return true;
            }
            catch (Exception)
            {
                await DisplayAlert(AppResources.AuthentificationPageAlertProblemeOuvertureUrlTitre, AppResources.AuthentificationPageAlertProblemeOuvertureUrlMessage, AppResources.OK);
                return false;
            }
        }

        public async void Tap_Forgot(object sender, EventArgs e)
        {
            if (IsBusy) return;

            AnalyticsHelper.trackPage("Identification - réinitialisation du mot de passe");
            AnalyticsHelper.trackEvent("melrono-identification", "envoi", "melrono-bouton-oui | ecran-identification-reinitialisation-du-mot-de-passe");
            // The reset URL is requested only if the user confirms with Oui.
            if (await DisplayAlert(AppResources.ErrorTitreMessageMotDePasseOublie,
                                            AppResources.AuthentificationAlertMessageSurReinitMotDePasse,
                                             AppResources.Oui, AppResources.Non))
            {
                string url;
                try
                {
                    url = await DependencyService.Get<IAppMobileRestService>().consulterUrlResetMdp();
                }
                catch (Exception ex)
                {
                    await DisplayAlert(AppResources.ErrorTitreMessageErreur, ex.Message, AppResources.OK);
                    return;
                }

                // DisplayBrowser handles a null or empty URL returned by the service with its own
                // error alert.
                await DisplayBrowser(url);
            }
        }

        public async void Tap_Compte_Inexistant(object sender, EventArgs e)
        {
            if (IsBusy) return;

            AnalyticsHelper.trackEvent("melrono-identification", "clic", "melrono-bouton-compte-inexistant | ecran-identification");

            string url = ("https://mamutuelle.example/" + AppResources.LoginPageUrlCreationCompte);
            await DisplayBrowser(url);
        }

        /// <summary>
        /// Bouton croix afin de saisir un nouvel identifiant
        /// </summary>
        public async void Tap_Edit(object sender, EventArgs e)
        {
            if (IsBusy) return;

            AnalyticsHelper.trackEvent("melrono-identification", "clic", "melrono-bouton-croix-identifiant | ecran-identification");

            // Resets to first-login mode and removes all three remembered keys, then saves, so a
            // relaunch does not bring back the previous identity.
            IsReconnexion = false;
            IsFirstConnexion = true;
            Email = null;
            Identite = null;
            Application.Current.Properties.Remove("email");
            Application.Current.Properties.Remove("nom");
            Application.Current.Properties.Remove("prenom");
            await Application.Current.SavePropertiesAsync();
            await Shell.Current.GoToAsync("/login");
        }

        public void Tap_RemovePassword(object sender, EventArgs e)
        {
            if (IsBusy) return;

            AnalyticsHelper.trackEvent("melrono-identification", "clic", "melrono-bouton-croix-mdp | ecran-identification");

            passwordEntry.Text = "";
        }

        public async void UndisplayIndispoMain(object sender, EventArgs e)
        {
            this.IsIndispoMain = false;

            // Uses the notice id as the property key that ChargerIndisposMain checks, so this
            // notice is skipped on later loads.
            Application.Current.Properties[IndispoMain.id] = true;
            await Application.Current.SavePropertiesAsync();
        }

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back button, so the login page cannot be left
            // with Back.
            return true;
        }
    }
}
