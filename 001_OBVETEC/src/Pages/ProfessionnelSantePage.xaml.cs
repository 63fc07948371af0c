/*
 * Runs a screen for finding health professionals: the user picks a specialty, then searches around
 * the device position or around a typed postal code, and sees the results as map pins or as a
 * list. At construction the specialty codes are downloaded into a label-to-code dictionary and the
 * picker is filled. Each search resolves a position, then LoadListData fetches the professionals
 * and sets the list source and count, then Create_Map pins every result. The page is its own
 * binding context, and its plain properties only refresh the view when handlers raise
 * OnPropertyChanged by hand. IsLabelDisplay carries failure from LoadListData back to the two
 * search handlers.
 */
using OBVETEC.Control;
using OBVETEC.Entites;
using OBVETEC.Entites.Exceptions;
using OBVETEC.Services;
using OBVETEC.Services.ViewServices;
using OBVETEC.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.Xaml;
using Map = Xamarin.Forms.Maps.Map;
using MapType = Xamarin.Forms.Maps.MapType;
using Pin = Xamarin.Forms.Maps.Pin;
using ViewCell = Xamarin.Forms.ViewCell;
using OBVETEC.Converters;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfessionnelSantePage : ContentPage
    {
        /// <summary>
        /// Returns the list view control itself, not its items; it is null until
        /// InitializeComponent assigns listViewProSante.
        /// </summary>
        public ListView ListViewItems => listViewProSante;
        /// <summary>
        /// Rebuilt by Create_Map after each successful search and then placed as the only child of
        /// mapLayout.
        /// </summary>
        Map map;
        Geocoder geoCoder;
        /// <summary>
        /// One flag shared by every row, so successive rows that get a color alternate between the
        /// two gray values.
        /// </summary>
        bool switchColor;

        /// <summary>
        /// These are plain auto-properties, so changing one does nothing on screen until
        /// OnPropertyChanged is raised with its name.
        /// </summary>
        public string LabelSelectionTypeSoins { get; set; }
        public string MapButtonImage { get; set; }
        public string ListButtonImage { get; set; }
        public string urlSanteClair { get; set; }
        public int NbResultList { get; set; }
        public bool IsLabelDisplay { get; set; }
        public bool IsMapDisplay { get; set; }
        public bool IsListeDisplay { get; set; }
        public bool IsNbResultatDisplay { get; set; }
        public bool IsMapSelected { get; set; }
        public bool IsListSelected { get; set; }
        public bool ShowMessage { get; set; }
        /// <summary>
        /// Read-through flags from the helpers; a binding reads them once, when it is set up,
        /// because no change notification is raised for them.
        /// </summary>
        public bool IsTrouverPraticienIndisponible { get => IncidentHelper.Trouver_Praticien; }
        public bool Praticien_Conventionne_Almerys { get => PermissionHelper.Praticien_Conventionne_Almerys; }
        public bool Praticien_Reseaudesoins_Itelis { get => PermissionHelper.Praticien_Reseaudesoins_Itelis; }
        public bool Praticien_Reseaudesoins_Santeclair { get => PermissionHelper.Praticien_Reseaudesoins_Santeclair; }
        /// <summary>
        /// True when either of the two flags it combines is set; it drives the visibility of the
        /// selection title.
        /// </summary>
        public bool Praticien_Reseaudesoins_Almerys_ou_Itelis { get => Praticien_Conventionne_Almerys || Praticien_Reseaudesoins_Itelis; }

        /// <summary>
        /// Filled once by LoadComboData with specialty label as key and service code as value;
        /// LoadListData looks up the label selected in the picker.
        /// </summary>
        Dictionary<string, string> codesProfessionnelsSante = new Dictionary<string, string>();

        /// <summary>
        /// The display flags are set before InitializeComponent so the bindings created there read
        /// these starting values.
        /// </summary>
        public ProfessionnelSantePage()
        {
            BindingContext = this;
            Title = "";
            LabelSelectionTypeSoins = AppResources.ProfessionnelSantePageLabelSelectionTypeSoins;
            MapButtonImage = "pro_sante_map_selected.png";
            ListButtonImage = "pro_sante_liste.png";
            IsMapSelected = true;
            IsListSelected = false;
            IsLabelDisplay = true;
            IsNbResultatDisplay = false;
            IsMapDisplay = false;
            IsListeDisplay = false;
            switchColor = false;
            ShowMessage = false;
            // Not awaited: the picker and the dictionary are filled later, when the code download
            // finishes.
            LoadComboData();
            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);
            // The Shell back button opens the flyout menu instead of navigating back.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                Command = new Command(() => Shell.Current.FlyoutIsPresented = true)
            });
            geoCoder = new Geocoder();
        }

        /// <summary>
        /// On a timeout the user is logged out; on any other error an alert shows and the picker
        /// stays empty.
        /// </summary>
        private async void LoadComboData()
        {
            IProfessionnelSanteRestService professionnelSanteRestService = DependencyService.Get<IProfessionnelSanteRestService>(DependencyFetchTarget.GlobalInstance);
            List<CodeProfessionnelSante> codesProfessionnelSantePS = new List<CodeProfessionnelSante>();

            try
            {
                codesProfessionnelSantePS = await professionnelSanteRestService.listerCodesProfessionnelsSante();
            }
            catch (TimeoutApplicationException)
            {
                UserHelper.LogOut();
                return;
            }
            catch (Exception ex)
            {
                // The picker keeps no specialty, so the searches stay unavailable.
                await DisplayAlert(AppResources.ErrorTitreMessageErreur, ex.Message, AppResources.OK);
                return;
            }

            foreach (CodeProfessionnelSante codePS in codesProfessionnelSantePS)
            {
                // Keys are the display labels, which is why the picker can show labels and
                // LoadListData can turn the chosen label back into a code.
                codesProfessionnelsSante.Add(codePS.libellePS, codePS.codePS);
            }

            List<string> libellePSList = codesProfessionnelsSante.Keys.ToList();
            // Sorted with the default string comparer, so the picker is alphabetical whatever
            // order the service used.
            libellePSList = libellePSList.OrderBy(q => q).ToList();

            // The placeholder always takes index 0, and the search handlers treat SelectedIndex 0
            // as "no specialty chosen".
            pickerTypeProfessionnel.Items.Add(AppResources.ProfessionnelSantePageSelectionner);


            for (int i = 0; i < libellePSList.Count; i++)
            {
                string item = libellePSList[i];
                // Inserting at i + 1 keeps the placeholder first; for example labels Cardiologue
                // and Dentiste end up at indexes 1 and 2.
                pickerTypeProfessionnel.Items.Insert(i + 1, item);
            }

            // Preselects the placeholder only when codes came back; with an empty result the
            // picker holds just the placeholder and nothing is selected.
            if (codesProfessionnelSantePS.Count > 0)
            {
                pickerTypeProfessionnel.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Callers read IsLabelDisplay after this returns: it stays false on success and is set
        /// back to true on any failure, which is how the error message gets shown and the map is
        /// not built.
        /// </summary>
        private async Task LoadListData(double latitude, double longitude)
        {
            // Cleared first so that a later true value can only come from a failure during this
            // call.
            IsLabelDisplay = false;
            // With the placeholder selected nothing is fetched and IsLabelDisplay stays false; the
            // two search handlers only call this once a real specialty is chosen.
            if (pickerTypeProfessionnel.SelectedItem.ToString() != AppResources.ProfessionnelSantePageSelectionner)
            {
                // Turns the selected label back into its service code; the request takes a list,
                // here holding exactly one code.
                string codeProSante = codesProfessionnelsSante[Convert.ToString(pickerTypeProfessionnel.SelectedItem)];
                List<string> codesProSante = new List<string>();
                codesProSante.Add(codeProSante);

                try
                {
                    IProfessionnelSanteRestService restService = DependencyService.Get<IProfessionnelSanteRestService>(DependencyFetchTarget.GlobalInstance);
                    List<ProSantePageItem> listData = new List<ProSantePageItem>();
                    try
                    {
                        // A timeout logs out and sets IsLabelDisplay, so callers stop before
                        // building the map.
                        listData = await restService.recupererProfessionnelsSanteAsync(UserHelper.numAdherent, false, latitude, longitude, codesProSante, null,
                            Praticien_Conventionne_Almerys, Praticien_Reseaudesoins_Itelis, Praticien_Reseaudesoins_Santeclair);
                    }
                    catch (TimeoutApplicationException)
                    {
                        UserHelper.LogOut();
                        IsLabelDisplay = true;
                        return;
                    }

                    // Create_Map later reads this same ItemsSource back to place its pins.
                    listViewProSante.ItemsSource = listData;
                    // Feeds the count label, which formats it as "{0} résultats".
                    NbResultList = listData.Count;

                }
                catch (Exception)
                {
                    // Any other failure also flags an error; the list source and count keep their
                    // earlier values.
                    IsLabelDisplay = true;
                }
            }
        }

        /// <summary>
        /// Rows already painted one of the two grays are skipped, so a reused cell keeps its color
        /// and does not advance the alternation; an unpainted first row gets #E3E3E3, the next
        /// #EEEEEE.
        /// </summary>
        public void Cell_OnAppearing(object sender, EventArgs e)
        {
            ViewCell viewCell = (ViewCell)sender;
            if (viewCell.View != null)
            {
                if (!viewCell.View.BackgroundColor.Equals(Color.FromHex("#E3E3E3")))
                {
                    if (!viewCell.View.BackgroundColor.Equals(Color.FromHex("#EEEEEE")))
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

        /// <summary>
        /// Searches around the device position; when location permission is refused nothing
        /// happens, and without a chosen specialty only ShowMessage is raised to reveal the message
        /// label.
        /// </summary>
        public async void Click_Localisation(object sender, EventArgs e)
        {
            if (pickerTypeProfessionnel.SelectedIndex > 0)
            {
                ICheckPermission permissionService = DependencyService.Get<ICheckPermission>(DependencyFetchTarget.GlobalInstance);

                if ((await permissionService.CheckAndRequestLocationPermission()).Equals(Xamarin.Essentials.PermissionStatus.Granted))
                {
                    IsBusy = true;

                    AnalyticsHelper.trackEvent("mutexa-trouver-un-praticien", "clic", "mutexa-bouton-autour-de-moi | ecran-trouver-un-praticien");

                    IsLabelDisplay = false;

                    /** Récupération latitude longitude de l'utilisateur */
                    Location location = null;
                    try
                    {
                        // Medium accuracy is requested; a null location is turned into an
                        // exception so it gets the same alert as a failed lookup.
                        location = await Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));

                        if (location == null)
                        {
                            throw new Exception();
                        }
                    }
                    catch (Exception)
                    {
                        IsBusy = false;
                        await DisplayAlert(AppResources.ErrorTitreMessageErreur, AppResources.ProblemeGeolocalisation, AppResources.OK);
                        return;
                    }

                    var position = new Position(location.Latitude, location.Longitude); // Latitude, Longitude

                    // After this returns, IsLabelDisplay tells whether the fetch failed.
                    await LoadListData(position.Latitude, position.Longitude);

                    if (IsLabelDisplay)
                    {
                        IsBusy = false;
                        ShowMessage = true;
                        TranslateExtension tE = new TranslateExtension();
                        tE.Text = "LabelProfessionnelSanteErreurService";
                        // Overwrites the message label's bound text with the service error string
                        // looked up by key.
                        labelErreur.Text = (tE.ProvideValue(null).ToString());
                        OnPropertyChanged("IsLabelDisplay");
                        OnPropertyChanged("ShowMessage");
                        OnPropertyChanged("NbResultList");
                        OnPropertyChanged("IsNbResultatDisplay");
                        OnPropertyChanged("IsMapDisplay");
                        OnPropertyChanged("IsListeDisplay");
                        return;
                    }

                    if (IsMapSelected)
                    {
                        // When a map is already shown it is removed and the flag is raised false
                        // before it goes back to true.
                        if (IsMapDisplay)
                        {
                            mapLayout.Children.Clear();
                            map = null;
                            IsMapDisplay = false;
                            OnPropertyChanged("IsMapDisplay");
                        }
                        IsMapDisplay = true;
                        IsListeDisplay = false;
                        OnPropertyChanged("IsMapDisplay");
                        OnPropertyChanged("IsLabelDisplay");
                        OnPropertyChanged("IsListeDisplay");
                    }
                    else
                    {
                        IsMapDisplay = false;
                        IsListeDisplay = true;
                    }

                    // The map is built in list mode too, so Tap_Map_Button can show it later
                    // without another fetch.
                    Create_Map(position);

                    IsNbResultatDisplay = true;

                    OnPropertyChanged("NbResultList");
                    OnPropertyChanged("IsNbResultatDisplay");
                    OnPropertyChanged("IsMapDisplay");
                    OnPropertyChanged("IsLabelDisplay");
                    OnPropertyChanged("IsListeDisplay");

                    IsBusy = false;
                }
            }
            else
            {
                this.ShowMessage = true;
                OnPropertyChanged("ShowMessage");
            }
        }

        /// <summary>
        /// Centers a street map on the search position with a 5 km radius and adds one pin per
        /// result.
        /// </summary>
        private void Create_Map(Position position)
        {
            map = new Map(MapSpan.FromCenterAndRadius(position, Distance.FromKilometers(5)))
            {
                IsShowingUser = true,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                MapType = MapType.Street,
            };

            foreach (ProSantePageItem item in (IList)listViewProSante.ItemsSource)
            {
                var positionPin = new Position(item.Latitude, item.Longitude);

                // The pin label reads "name - phone" and the address joins street, postal code and
                // town with spaces.
                var pin = new Pin
                {
                    Type = PinType.Place,
                    Position = positionPin,
                    Label = item.NomPrenom + " - " + item.Telephone,
                    Address = item.Adresse + " " + item.CodePostal + " " + item.Ville
                };
                pin.Type = PinType.Place;
                // Tapping a pin marker opens the device map app at that pin through Pin_Clicked.
                pin.MarkerClicked += Pin_Clicked;

                map.Pins.Add(pin);
            }

            // Clearing first keeps exactly one map inside mapLayout.
            mapLayout.Children.Clear();
            mapLayout.Children.Add(map);
        }

        /// <summary>
        /// Does nothing when the token is null or empty, or when the service returns an empty
        /// address.
        /// </summary>
        public async void Click_Sante_Clair(object sender, EventArgs e)
        {
            if (!string.IsNullOrEmpty(UserHelper.tokenSanteClair))
            {
                AnalyticsHelper.trackEvent("mutexa-trouver-un-praticien", "clic", "mutexa-bouton-consulter-la-liste | ecran-trouver-un-praticien");
                IAppMobileRestService appMobileRestService = DependencyService.Get<IAppMobileRestService>(DependencyFetchTarget.GlobalInstance);
                string urlSanteClair = appMobileRestService.GetUrlWebappSanteClair(UserHelper.tokenSanteClair);
                if (!string.IsNullOrEmpty(urlSanteClair))
                {
                    await Launcher.OpenAsync(new Uri(urlSanteClair));
                }
            }
        }

        /// <summary>
        /// Searches around a postal code; it follows the same permission and specialty checks as
        /// Click_Localisation and shows the same result states.
        /// </summary>
        public async void Click_Postal(object sender, EventArgs e)
        {
            if (pickerTypeProfessionnel.SelectedIndex > 0)
            {
                ICheckPermission permissionService = DependencyService.Get<ICheckPermission>(DependencyFetchTarget.GlobalInstance);

                if ((await permissionService.CheckAndRequestLocationPermission()).Equals(Xamarin.Essentials.PermissionStatus.Granted))
                {
                    // Only one of the two entries is visible on each platform, so the alert fires
                    // when neither holds text.
                    if (string.IsNullOrWhiteSpace(entryPostalAndroid.Text) && string.IsNullOrWhiteSpace(entryPostalIOS.Text))
                    {
                        IsBusy = false;

                        await DisplayAlert(AppResources.ErrorTitreMessageErreur, AppResources.ProfessionnelSantePageAlertCodePostal, AppResources.OK);

                        return;
                    }

                    IsLabelDisplay = false;

                    IsBusy = true;

                    // Takes the Android entry's text and falls back to the iOS entry when it is
                    // null or empty.
                    string endroit = entryPostalAndroid.Text;

                    if (string.IsNullOrEmpty(endroit))
                    {
                        endroit = entryPostalIOS.Text;
                    }

                    endroit = endroit.Trim();

                    // Builds the geocoding query: any code starting with 75 gains PARIS, the
                    // listed district codes gain MARSEILLE or LYON, and every query ends with
                    // France; for example 13005 becomes "13005 MARSEILLE France" and 31000 becomes
                    // "31000 France".
                    if (endroit.StartsWith("75"))
                    {
                        endroit = endroit + " PARIS";
                    }
                    else if ("13001".Equals(endroit) || "13002".Equals(endroit) || "13003".Equals(endroit) || "13004".Equals(endroit)
                        || "13005".Equals(endroit) || "13006".Equals(endroit) || "13007".Equals(endroit) || "13008".Equals(endroit)
                        || "13009".Equals(endroit) || "13010".Equals(endroit) || "13011".Equals(endroit) || "13012".Equals(endroit)
                        || "13013".Equals(endroit) || "13014".Equals(endroit) || "13015".Equals(endroit) || "13016".Equals(endroit))
                    {
                        endroit = endroit + " MARSEILLE";
                    }
                    else if ("69001".Equals(endroit) || "69002".Equals(endroit) || "69003".Equals(endroit) || "69004".Equals(endroit)
                        || "69005".Equals(endroit) || "69006".Equals(endroit) || "69007".Equals(endroit) || "69008".Equals(endroit) || "69009".Equals(endroit))
                    {
                        endroit = endroit + " LYON";
                    }
                    endroit = endroit + " France";

                    IProfessionnelSanteRestService professionnelSanteRestService = DependencyService.Get<IProfessionnelSanteRestService>(DependencyFetchTarget.GlobalInstance);
                    Position position;
                    try
                    {
                        // The service geocodes the query; any failure gets the same alert as a
                        // failed device location.
                        position = await professionnelSanteRestService.getPositionFromAdress(endroit);
                    }
                    catch (Exception)
                    {
                        // The postal code could not be placed, as when the device position fails.
                        IsBusy = false;
                        await DisplayAlert(AppResources.ErrorTitreMessageErreur, AppResources.ProblemeGeolocalisation, AppResources.OK);
                        return;
                    }

                    await LoadListData(position.Latitude, position.Longitude);

                    if (IsLabelDisplay)
                    {
                        IsBusy = false;
                        ShowMessage = true;
                        TranslateExtension tE = new TranslateExtension();
                        tE.Text = "LabelProfessionnelSanteErreurService";
                        labelErreur.Text = (tE.ProvideValue(null).ToString());
                        OnPropertyChanged("IsLabelDisplay");
                        OnPropertyChanged("ShowMessage");
                        OnPropertyChanged("NbResultList");
                        OnPropertyChanged("IsNbResultatDisplay");
                        OnPropertyChanged("IsMapDisplay");
                        OnPropertyChanged("IsListeDisplay");
                        return;
                    }

                    // The event name carries the full query, suffixes included, for example
                    // "mutexa-bouton-loupe-75011 PARIS France".
                    AnalyticsHelper.trackEvent("mutexa-trouver-un-praticien", "clic", "mutexa-bouton-loupe-" + endroit + " | ecran-trouver-un-praticien");

                    if (IsMapSelected)
                    {
                        if (IsMapDisplay)
                        {
                            mapLayout.Children.Clear();
                            map = null;
                            IsMapDisplay = false;
                            OnPropertyChanged("IsMapDisplay");
                        }
                        IsMapDisplay = true;
                        IsListeDisplay = false;
                        OnPropertyChanged("IsLabelDisplay");
                        OnPropertyChanged("IsMapDisplay");
                        OnPropertyChanged("IsListeDisplay");
                    }
                    else
                    {
                        IsMapDisplay = false;
                        IsListeDisplay = true;
                        OnPropertyChanged("IsLabelDisplay");
                        OnPropertyChanged("IsMapDisplay");
                        OnPropertyChanged("IsListeDisplay");
                    }

                    // As in Click_Localisation, the map is built even when the list view is
                    // selected.
                    Create_Map(position);

                    IsNbResultatDisplay = true;
                    OnPropertyChanged("NbResultList");
                    OnPropertyChanged("IsNbResultatDisplay");

                    IsBusy = false;
                }
            }
            else
            {
                this.ShowMessage = true;
                OnPropertyChanged("ShowMessage");
            }
        }

        /// <summary>
        /// Opens the device map app at the pin position, named with the pin address; OpenAsync is
        /// not awaited.
        /// </summary>
        public void Pin_Clicked(object sender, EventArgs e)
        {
            Pin pin = (Pin)sender;
            if (pin == null)
            {
                return;
            }

            AnalyticsHelper.trackEvent("mutexa-trouver-un-praticien", "clic", "mutexa-bouton-sy-rendre | ecran-trouver-un-praticien");
            var location = new Location(pin.Position.Latitude, pin.Position.Longitude);
            var options = new MapLaunchOptions { Name = pin.Address };
            Xamarin.Essentials.Map.OpenAsync(location, options);
        }

        /// <summary>
        /// The views only switch when the list was selected and results are shown; otherwise only
        /// the selected state and the button images change.
        /// </summary>
        public void Tap_Map_Button(object sender, EventArgs e)
        {
            AnalyticsHelper.trackPage("Trouver un praticien - vue map");
            AnalyticsHelper.trackEvent("mutexa-trouver-un-praticien", "clic", "mutexa-bouton-map-view | ecran-trouver-un-praticien");
            if (!IsMapSelected && !IsLabelDisplay)
            {
                IsListeDisplay = false;
                IsMapDisplay = true;
                IsMapSelected = true;
                IsListSelected = false;
                OnPropertyChanged("IsListeDisplay");
                OnPropertyChanged("IsMapDisplay");
            }
            IsMapSelected = true;
            IsListSelected = false;
            MapButtonImage = "pro_sante_map_selected.png";
            ListButtonImage = "pro_sante_liste.png";

            OnPropertyChanged("IsMapSelected");
            OnPropertyChanged("IsListSelected");
            OnPropertyChanged("MapButtonImage");
            OnPropertyChanged("ListButtonImage");
        }

        /// <summary>
        /// Mirror of Tap_Map_Button: the list only appears when the map was selected and results
        /// are shown.
        /// </summary>
        public void Tap_List_Button(object sender, EventArgs e)
        {
            AnalyticsHelper.trackPage("Trouver un praticien - vue liste");
            AnalyticsHelper.trackEvent("mutexa-trouver-un-praticien", "clic", "mutexa-bouton-list-view | ecran-trouver-un-praticien");
            if (!IsListSelected && !IsLabelDisplay)
            {
                IsListeDisplay = true;
                IsMapDisplay = false;
                OnPropertyChanged("IsListeDisplay");
                OnPropertyChanged("IsMapDisplay");
            }
            IsListSelected = true;
            IsMapSelected = false;
            MapButtonImage = "pro_sante_map.png";
            ListButtonImage = "pro_sante_liste_selected.png";

            OnPropertyChanged("IsMapSelected");
            OnPropertyChanged("MapButtonImage");
            OnPropertyChanged("ListButtonImage");
        }

        /// <summary>
        /// The tapped view's BindingContext is the row's ProSantePageItem; any other sender or
        /// context is ignored.
        /// </summary>
        public void Tap_Sy_Rendre(object sender, EventArgs e)
        {
            if (!(sender is View view))
            {
                return;
            }

            if (!(view.BindingContext is ProSantePageItem proSante))
            {
                return;
            }

            AnalyticsHelper.trackEvent("mutexa-trouver-un-praticien", "clic", "mutexa-bouton-sy-rendre | ecran-trouver-un-praticien");
            var location = new Location(proSante.Latitude, proSante.Longitude);
            var options = new MapLaunchOptions { Name = proSante.NomPrenom };
            Xamarin.Essentials.Map.OpenAsync(location, options);
        }

        /// <summary>
        /// Phone permission is requested before the row is checked; an error from the dialer is
        /// caught and ignored.
        /// </summary>
        public async void Tap_Telephoner(object sender, EventArgs e)
        {
            ICheckPermission permissionService = DependencyService.Get<ICheckPermission>(DependencyFetchTarget.GlobalInstance);

            if ((await permissionService.CheckAndRequestPhonePermission()).Equals(Xamarin.Essentials.PermissionStatus.Granted))
            {
                if (!(sender is View view))
                {
                    return;
                }

                if (!(view.BindingContext is ProSantePageItem proSante))
                {
                    return;
                }

                AnalyticsHelper.trackEvent("mutexa-trouver-un-praticien", "appel", "mutexa-bouton-telephone | ecran-trouver-un-praticien");

                try
                {
                    PhoneDialer.Open(proSante.Telephone);
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Absolute route back to the home page.
        /// </summary>
        public async void Click_Back(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("//accueil");
        }

        /// <summary>
        /// Logs the chosen label lowercased with spaces turned into hyphens, for example "Médecin
        /// Généraliste" becomes "médecin-généraliste".
        /// </summary>
        void pickerTypeProfessionnel_SelectedIndexChanged(object sender, EventArgs e)
        {
            string professionnelSanteSelected = pickerTypeProfessionnel.SelectedItem.ToString();
            AnalyticsHelper.trackEvent("mutexa-trouver-un-praticien", "clic", "mutexa-liste-deroulante-professionnel-de-sante-"
                + professionnelSanteSelected.ToLower().Replace(" ", "-") + " | ecran-trouver-un-praticien");
        }

        /// <summary>
        /// Returning true consumes the hardware back press after navigating to the home route.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Shell.Current.GoToAsync("//accueil");
            return true;
        }



        #region VARIABLES 
        // VARIABLES
        SimpleCustomPicker pickerTypeProfessionnel;
        /// <summary>
        /// Both postal entries exist on every platform; InitializeComponent makes only the one for
        /// the running platform visible.
        /// </summary>
        MyEntryCell entryPostalAndroid;
        MyEntryCell entryPostalIOS;
        Label labelErreur;
        StackLayout mapLayout;
        ListView listViewProSante;
        #endregion

        #region MISE EN PAGE
        // MISE EN PAGE
        void InitializeComponent()
        {
            Resources = new ResourceDictionary();
            Resources.Add("inverter", new NegateBooleanConverter());
            Shell.SetTitleView(this, new HeaderTitleView());

            var violetTexte = Color.FromHex("#4E2F91");
            var grisBordure = Color.FromHex("#CCCCCC");

            // En-tête
            var headerGrid = new Grid { RowSpacing = 0 };
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = 40 });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            var imageBack = new Image
            {
                AutomationId = "imgBack",
                Source = "fleche_precedent.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 10, 0, 10)
            };
            headerGrid.Children.Add(imageBack, 0, 0);

            var boxBack = new BoxView
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            var tapBack = new TapGestureRecognizer();
            tapBack.Tapped += Click_Back;
            boxBack.GestureRecognizers.Add(tapBack);
            headerGrid.Children.Add(boxBack, 0, 0);

            var labelTitre = new Label
            {
                Text = Translate("ProfessionnelSantePageLabelTitre"),
                Style = GetStaticResource<Style>("TitlePageStyle")
            };
            headerGrid.Children.Add(labelTitre, 0, 0);
            Grid.SetColumnSpan(labelTitre, 3);

            var ligneTitre = new BoxView
            {
                BackgroundColor = GetStaticResource<Color>("JauneOBVETEC"),
                HeightRequest = 3,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            headerGrid.Children.Add(ligneTitre, 0, 0);
            Grid.SetColumnSpan(ligneTitre, 3);

            var indisponibiliteView = new IndisponibiliteView();
            indisponibiliteView.SetBinding(VisualElement.IsVisibleProperty, "IsTrouverPraticienIndisponible");

            // Réseau de soins partenaire
            var santeClairLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Spacing = 10,
                Margin = new Thickness(10, 10, 10, 0)
            };
            santeClairLayout.SetBinding(VisualElement.IsVisibleProperty, "Praticien_Reseaudesoins_Santeclair");
            santeClairLayout.Children.Add(new Label
            {
                Text = Translate("ProfessionnelSantePageLabelSanteClairTitre"),
                TextColor = violetTexte,
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Start
            });
            santeClairLayout.Children.Add(new Label
            {
                Text = Translate("ProfessionnelSantePageLabelSanteClairMessage"),
                TextColor = Color.FromHex("#666666"),
                FontSize = 14,
                HorizontalOptions = LayoutOptions.Start
            });
            var buttonSanteClair = new Button
            {
                Style = GetStaticResource<Style>("RoundedButton"),
                Image = "chevron_blanc_droit.png",
                ContentLayout = new Button.ButtonContentLayout(Button.ButtonContentLayout.ImagePosition.Right, 50),
                HorizontalOptions = LayoutOptions.Center,
                Margin = new Thickness(0, 10),
                Padding = new Thickness(15, 0),
                Text = Translate("ProfessionnelSantePageLabelSanteClairBouton"),
                TextColor = Color.White,
                FontSize = 14,
                BackgroundColor = GetStaticResource<Color>("VioletLegerOBVETEC")
            };
            buttonSanteClair.Clicked += Click_Sante_Clair;
            santeClairLayout.Children.Add(buttonSanteClair);

            var labelSelection = new Label
            {
                Margin = new Thickness(10, 10, 10, 15),
                Text = Translate("ProfessionnelSantePageLabelSelectionTitre"),
                TextColor = violetTexte,
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Start
            };
            labelSelection.SetBinding(VisualElement.IsVisibleProperty, "Praticien_Reseaudesoins_Almerys_ou_Itelis");

            // Recherche
            var rechercheLayout = new StackLayout { HorizontalOptions = LayoutOptions.FillAndExpand };

            pickerTypeProfessionnel = new SimpleCustomPicker
            {
                BackgroundColor = Color.White,
                TextColor = grisBordure,
                HeightRequest = 40,
                Margin = new Thickness(10, 0)
            };
            pickerTypeProfessionnel.SelectedIndexChanged += pickerTypeProfessionnel_SelectedIndexChanged;
            rechercheLayout.Children.Add(pickerTypeProfessionnel);

            var rechercheGrid = new Grid
            {
                Margin = new Thickness(10, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnSpacing = 5
            };
            rechercheGrid.RowDefinitions.Add(new RowDefinition { Height = 40 });
            rechercheGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(9, GridUnitType.Star) });
            rechercheGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
            rechercheGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(6, GridUnitType.Star) });
            rechercheGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

            var buttonLocalisation = new Button
            {
                Style = GetStaticResource<Style>("RoundedButton"),
                TextColor = Color.White,
                BackgroundColor = GetStaticResource<Color>("VioletLegerOBVETEC"),
                Padding = new Thickness(15, 0),
                Text = Translate("ProfessionnelSantePageLabelButtonAutour"),
                Image = "pro_sante_localisation.png",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.Center
            };
            buttonLocalisation.Clicked += Click_Localisation;
            rechercheGrid.Children.Add(buttonLocalisation, 0, 0);

            rechercheGrid.Children.Add(new Label
            {
                Text = Translate("ProfessionnelSantePageLabelOu"),
                TextColor = violetTexte,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                FontAttributes = FontAttributes.Italic,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            }, 1, 0);

            var entryPostalAndroidLayout = new StackLayout
            {
                BackgroundColor = grisBordure,
                Padding = new Thickness(1),
                IsVisible = Device.RuntimePlatform == Device.Android
            };
            entryPostalAndroid = CreateEntryPostal();
            entryPostalAndroidLayout.Children.Add(entryPostalAndroid);
            rechercheGrid.Children.Add(entryPostalAndroidLayout, 2, 0);

            entryPostalIOS = CreateEntryPostal();
            entryPostalIOS.IsVisible = Device.RuntimePlatform == Device.iOS;
            rechercheGrid.Children.Add(entryPostalIOS, 2, 0);

            var buttonPostal = new Button
            {
                Style = GetStaticResource<Style>("RoundedButton"),
                TextColor = Color.White,
                BackgroundColor = GetStaticResource<Color>("VioletLegerOBVETEC"),
                ContentLayout = new Button.ButtonContentLayout(Button.ButtonContentLayout.ImagePosition.Right, 10),
                Image = "pro_sante_loupe.png"
            };
            buttonPostal.Clicked += Click_Postal;
            rechercheGrid.Children.Add(buttonPostal, 3, 0);

            rechercheLayout.Children.Add(rechercheGrid);

            // Résultats
            var resultatGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 10)
            };
            resultatGrid.RowDefinitions.Add(new RowDefinition { Height = 40 });
            resultatGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var labelNbResultat = new Label
            {
                TextColor = violetTexte,
                FontAttributes = FontAttributes.Bold,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            labelNbResultat.SetBinding(Label.TextProperty, new Binding("NbResultList", stringFormat: "{0} résultats"));
            labelNbResultat.SetBinding(VisualElement.IsVisibleProperty, "IsNbResultatDisplay");
            resultatGrid.Children.Add(labelNbResultat, 0, 0);

            var affichageLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.End
            };
            affichageLayout.SetBinding(VisualElement.IsVisibleProperty, "IsNbResultatDisplay");

            var imageMap = new Image();
            imageMap.SetBinding(Image.SourceProperty, "MapButtonImage");
            var tapMap = new TapGestureRecognizer();
            tapMap.Tapped += Tap_Map_Button;
            imageMap.GestureRecognizers.Add(tapMap);
            affichageLayout.Children.Add(imageMap);

            var imageListe = new Image();
            imageListe.SetBinding(Image.SourceProperty, "ListButtonImage");
            imageListe.SetBinding(VisualElement.IsVisibleProperty, "IsNbResultatDisplay");
            var tapListe = new TapGestureRecognizer();
            tapListe.Tapped += Tap_List_Button;
            imageListe.GestureRecognizers.Add(tapListe);
            affichageLayout.Children.Add(imageListe);

            resultatGrid.Children.Add(affichageLayout, 1, 0);

            var itineraireLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(5, 0, 0, 0)
            };
            itineraireLayout.SetBinding(VisualElement.IsVisibleProperty, "IsMapDisplay");
            itineraireLayout.Children.Add(new Label
            {
                Text = Translate("ProfessionnelSantePageLabelItineraire"),
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label)),
                FontAttributes = FontAttributes.Italic,
                TextColor = GetStaticResource<Color>("VioletOBVETEC")
            });

            var messageLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            messageLayout.SetBinding(VisualElement.IsVisibleProperty, "IsLabelDisplay");
            messageLayout.Children.Add(new Label());
            messageLayout.Children.Add(new Label());
            labelErreur = new Label
            {
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label)),
                TextColor = Color.Black
            };
            labelErreur.SetBinding(Label.TextProperty, "LabelSelectionTypeSoins");
            labelErreur.SetBinding(VisualElement.IsVisibleProperty, "ShowMessage");
            messageLayout.Children.Add(labelErreur);

            mapLayout = new StackLayout
            {
                HeightRequest = 500,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            mapLayout.SetBinding(VisualElement.IsVisibleProperty, "IsMapDisplay");

            listViewProSante = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                RowHeight = 85,
                SeparatorVisibility = SeparatorVisibility.None
            };
            listViewProSante.SetBinding(ListView.ItemsSourceProperty, "ListViewItems");
            listViewProSante.SetBinding(VisualElement.IsVisibleProperty, "IsListeDisplay");
            var itemTemplate = new ListViewProSanteTemplate { root = this };
            listViewProSante.ItemTemplate = new DataTemplate(itemTemplate.LoadDataTemplate);

            var contenuLayout = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            contenuLayout.Children.Add(santeClairLayout);
            contenuLayout.Children.Add(labelSelection);
            contenuLayout.Children.Add(rechercheLayout);
            contenuLayout.Children.Add(resultatGrid);
            contenuLayout.Children.Add(itineraireLayout);
            contenuLayout.Children.Add(messageLayout);
            contenuLayout.Children.Add(mapLayout);
            contenuLayout.Children.Add(listViewProSante);

            var scrollView = new ScrollView
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = contenuLayout
            };

            var pageLayout = new StackLayout { Spacing = 0 };
            pageLayout.Children.Add(headerGrid);
            pageLayout.Children.Add(indisponibiliteView);
            pageLayout.Children.Add(scrollView);
            pageLayout.Children.Add(new BarPage { IsProfessionnelSante = true });
            AbsoluteLayout.SetLayoutFlags(pageLayout, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(pageLayout, new Rectangle(0, 0, 1, 1));

            var activityIndicator = new ActivityIndicatorApp();
            activityIndicator.SetBinding(ActivityIndicatorApp.IsBusyProperty, "IsBusy");

            var rootLayout = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 20, 0, 0) : new Thickness(0)
            };
            rootLayout.Children.Add(pageLayout);
            rootLayout.Children.Add(activityIndicator);

            Content = rootLayout;
        }

        /// <summary>
        /// Called twice, once for each platform's postal entry; both use a numeric keyboard and the
        /// shared placeholder and colors.
        /// </summary>
        MyEntryCell CreateEntryPostal()
        {
            var entry = new MyEntryCell
            {
                BackgroundColor = Color.White,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill,
                HeightRequest = 38,
                Placeholder = Translate("ProfessionnelSantePagePlaceHolderCodePostal"),
                PlaceholderColor = GetStaticResource<Color>("GrisOBVETEC"),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Entry)),
                Keyboard = Keyboard.Numeric
            };
            // Sets the left inner padding to 5 through the control's own bindable property.
            entry.SetValue(MyEntryCell.LeftPaddingProperty, 5d);
            return entry;
        }

        /// <summary>
        /// Resolves a text resource key through TranslateExtension with no service provider.
        /// </summary>
        static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        static T GetStaticResource<T>(string key)
        {
            // Reads from the application-wide resource dictionary; an absent key or a value of
            // another type makes the call throw.
            return (T)Application.Current.Resources[key];
        }
        #endregion
    }
}
