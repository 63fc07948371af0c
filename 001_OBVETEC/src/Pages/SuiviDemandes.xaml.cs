/*
 * Shows the signed-in member's requests as a list with status icons, alternating row colours and
 * buttons for writing in, all built in code and bound to the page itself. Each appearance, or an
 * "OnSuiviDisplayed" message, calls loadData. loadData fetches the requests, wraps each in a
 * DemandeIcones with one status flag set, and fills ListViewItems. Because IsLoaded, ListViewEmpty
 * and the permission properties are plain getters or auto-properties, the page raises their change
 * notifications by hand so the bound zones switch. On disappearing the list is cleared, so the
 * next visit starts empty until the reload finishes.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Timers;
using OBVETEC.Entites.Suivi;
using OBVETEC.Resx;
using OBVETEC.Services;
using OBVETEC.Tools;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using OBVETEC.Converters;
using OBVETEC.Pages.DataTemplateSelectors;

namespace OBVETEC.Pages
{
    public partial class SuiviDemandes : ContentPage
    {
        int lastElementNumber;

        public SuiviDemandes()
        {
            // The page is its own binding context and the collection is created before
            // InitializeComponent, because the bindings set up there read these properties as soon
            // as they are created.
            BindingContext = this;
            Title = "";
            ListViewItems = new ObservableCollection<DemandeIcones>();
            IsLoaded = false;

            InitializeComponent();
            NavigationPage.SetHasNavigationBar(this, false);

            // The shell back button opens the flyout menu instead of navigating back.
            Shell.SetBackButtonBehavior(this, new BackButtonBehavior
            {
                Command = new Command(() =>
                {
                    Shell.Current.FlyoutIsPresented = true;
                })
            });

            // Any "OnSuiviDisplayed" message reloads the list; the sender and the string parameter
            // are ignored.
            MessagingCenter.Subscribe<object, string>(
                this,
                "OnSuiviDisplayed",
                (sender, parameter) =>
                {
                    this.loadData();

                });
        }

        /*
         * Evenements 
         */
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // With no logged-in person, the user is logged out and nothing is loaded.
            if (UserHelper.loggedPersonne == null)
            {
                UserHelper.LogOut();
                return;
            }

            // These four properties read PermissionHelper on every get and raise no notification
            // of their own, so they are raised here to refresh the buttons' visibility on each
            // appearance.
            OnPropertyChanged(nameof(Nousecrire_Webtransfert));
            OnPropertyChanged(nameof(Nousecrire_Demande));
            OnPropertyChanged(nameof(IsNousEcrireDisponible));
            OnPropertyChanged(nameof(IsNousEcrireDemandeEtWTDisponible));
            this.loadData();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            // Emptying the list here means the next visit shows the loading state rather than
            // stale rows while loadData runs again.
            if (ListViewItems != null && ListViewItems.Count > 0)
            {
                ListViewItems.Clear();
                OnPropertyChanged(nameof(ListViewItems));
                OnPropertyChanged(nameof(ListViewEmpty));
            }
        }

        /// <summary>
        /// Runs as async void, so callers do not wait for it and errors are handled inside. IsBusy
        /// drives the overlay indicator, and IsLoaded switches from the loading zone to the list or
        /// empty zone.
        /// </summary>
        private async void loadData()
        {
            IsBusy = true;
            CultureInfo ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();

            try
            {
                // Requests are fetched for the current contract's member number.
                var listDemandes = await DependencyService.Get<ISuiviDemandesRestService>().GetDemandesByNumAdherent(UserHelper.Contrat.numAdherent);
                this.ListViewItems.Clear();

                // Sorted newest first on the opening date as received, before the loop below
                // reformats that date for display.
                foreach (Demande demande in listDemandes.OrderByDescending(o => o.dateOuverture).ToList())
                {
                    demande.dateOuverture = DateHelper.getDateFormat(demande.dateOuverture);
                    demande.dateFermeture = DateHelper.getDateFormat(demande.dateFermeture);
                    DemandeIcones demandeIcone = new DemandeIcones();
                    demandeIcone.demande = demande;

                    // Exactly one flag is set per known status. Any other status leaves all three
                    // false, so in the non-GS cell no icon and no date label is visible.
                    switch (demande.statut)
                    {
                        case StatutDemande.EN_ATTENTE:
                            demandeIcone.isEnAttente = true;
                            break;
                        case StatutDemande.EN_COURS:
                            demandeIcone.isEnCours = true;
                            break;
                        case StatutDemande.TERMINE:
                            demandeIcone.isTermine = true;
                            break;
                    }

                    ListViewItems.Add(demandeIcone);
                }

                // Adds the number of requests returned by this load.
                lastElementNumber += listDemandes.Count;

                // ListViewEmpty is computed from the collection and has no notification of its
                // own, so it is raised here to swap the list and the "no request" label.
                OnPropertyChanged(nameof(ListViewEmpty));
            }
            catch (Entites.Exceptions.TimeoutApplicationException)
            {
                // A timeout logs the user out. The finally block still runs after this return.
                UserHelper.LogOut();
                return;
            }
            catch (Exception ex)
            {
                // Other failures show the exception message, and the list keeps whatever it held
                // after the earlier Clear.
                await DisplayAlert(AppResources.ErrorTitreMessageErreur, ex.Message, AppResources.OK);
            }
            finally
            {
                // IsLoaded becomes true even after an error, so the loading zone always gives way
                // to the list or the empty label.
                IsLoaded = true;
                OnPropertyChanged(nameof(IsLoaded));

                OnPropertyChanged(nameof(ListViewItems));
                IsBusy = false;
            }
        }

        /*
         * Binding
         */
        public ObservableCollection<DemandeIcones> ListViewItems { get; set; }

        /// <summary>
        /// Raised by loadData after a successful load, and when the list is emptied on
        /// disappearing.
        /// </summary>
        public bool ListViewEmpty { get { return ListViewItems.Count == 0; } }


        public bool IsLoaded { get; set; }

        public bool Nousecrire_Webtransfert { get { return PermissionHelper.Nousecrire_Webtransfert; } }
        public bool Nousecrire_Demande { get { return PermissionHelper.Header_NousEcrire; } }

        /// <summary>
        /// Either permission shows the buttons zone. The "ou" label below needs both, so it appears
        /// only when both buttons are shown side by side.
        /// </summary>
        public bool IsNousEcrireDisponible { get { return PermissionHelper.Header_NousEcrire || PermissionHelper.Nousecrire_Webtransfert; } }
        public bool IsNousEcrireDemandeEtWTDisponible { get { return this.Nousecrire_Demande && this.Nousecrire_Webtransfert; } }

        /*
         * Methodes
         */
        void OnBindingContextChangedDemande(object sender, EventArgs e)
        {
            // Runs for every cell, including cells recycled by the ListView's RecycleElement
            // strategy, so each reused cell is recoloured for its new item.
            base.OnBindingContextChanged();
            // Returns early when the page's binding context is null.
            if (BindingContext == null)
            {
                return;
            }

            var viewCell = (ViewCell)sender;
            var demande = viewCell.BindingContext as DemandeIcones;
           
            if (demande != null)
            {
                string colorHex = "";
                // Parity of the item's position gives alternating rows. Index 0 gives #E3E3E3 and
                // index 1 gives #EEEEEE. An item not found gives -1, whose remainder -1 is not 0,
                // so it gets #EEEEEE.
                var index = ListViewItems.IndexOf(demande);

                if (index % 2 == 0)
                {
                    colorHex = "#E3E3E3";
                }else
                {
                    colorHex = "#EEEEEE";
                }

                viewCell.View.BackgroundColor = Color.FromHex(colorHex);
            }
        }

        /// Boutons
        public async void Click_Back(object sender, EventArgs e)
        {
            await Shell.Current.GoToAsync("//accueil");
        }

        public async void OnTapButtonTransmettreJustificatif(object sender, EventArgs e)
        {
            // Records an analytics click event before navigating.
            AnalyticsHelper.trackEvent("melrono-mes-demandes", "clic", "melrono-bouton-transmettre-un-justificatif | ecran-mes-demandes");
            await Shell.Current.GoToAsync("transmettre_document");
        }

        public async void OnTapButtonEffectuerUneDemande(object sender, EventArgs e)
        {
            AnalyticsHelper.trackEvent("melrono-mes-demandes", "clic", "melrono-bouton-effectuer-une-demande | ecran-mes-demandes");
            await Shell.Current.GoToAsync("//nous_ecrire");
        }

        /// <summary>
        /// Returning true consumes the hardware back button. The navigation to home is started
        /// without being awaited.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Shell.Current.GoToAsync("//accueil");
            return true;
        }


		/// <summary>
		/// Both fields are assigned in InitializeComponent.
		/// </summary>
		private Grid GridBtn;
		private ListView listViewDemande;

		/// <summary>
		/// Builds the page in code. Page resources come first (the inverter converter and the two
		/// cell templates joined by a template selector), so later lookups and the list can use
		/// them. Each lookup checks page resources before application resources. A header, a body
		/// and a bottom bar sit in a stack layered under a busy indicator bound to IsBusy. The
		/// body's buttons zone is bound to the permission properties. The list and the empty label
		/// are bound to ListViewEmpty, inverted for the list. The loading zone is bound to the
		/// inverse of IsLoaded.
		/// </summary>
		private void InitializeComponent()
		{
			string Traduire(string cle) => (string)((IMarkupExtension)new TranslateExtension { Text = cle }).ProvideValue(null);

			object Ressource(string cle)
			{
				if (Resources.TryGetValue(cle, out var valeur))
					return valeur;
				return Application.Current.Resources[cle];
			}

			// ressources de la page
			var inverter = new NegateBooleanConverter();
			var suiviDemandeNonGS = new DataTemplate(CreerCelluleDemandeNonGS);
			var suiviDemandeGS = new DataTemplate(CreerCelluleDemandeGS);
			var selecteur = new SuiviDemandeDataTemplateSelector
			{
				SuiviDemandeNonGSTemplate = suiviDemandeNonGS,
				SuiviDemandeGSTemplate = suiviDemandeGS
			};
			Resources = new ResourceDictionary
			{
				{ "inverter", inverter },
				{ "suiviDemandeNonGS", suiviDemandeNonGS },
				{ "suiviDemandeGS", suiviDemandeGS },
				{ "suiviDemandeDataTemplateSelector", selecteur }
			};

			Shell.SetTitleView(this, new HeaderTitleView());

			// en-tete avec retour et titre
			var entete = new Grid { RowSpacing = 0 };
			entete.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
			entete.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			entete.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
			entete.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

			var imgBack = new Image
			{
				AutomationId = "imgBack",
				Source = "fleche_precedent.png",
				HorizontalOptions = LayoutOptions.Start,
				VerticalOptions = LayoutOptions.Center,
				Margin = new Thickness(10, 10, 0, 10)
			};
			entete.Children.Add(imgBack, 0, 0);

			var tapRetour = new TapGestureRecognizer();
			tapRetour.Tapped += Click_Back;
			var zoneRetour = new BoxView
			{
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			zoneRetour.GestureRecognizers.Add(tapRetour);
			entete.Children.Add(zoneRetour, 0, 0);

			var titre = new Label
			{
				Text = Traduire("DemandePageLabelTitre"),
				Style = (Style)Ressource("TitlePageStyle")
			};
			entete.Children.Add(titre, 0, 3, 0, 1);

			var ligneEntete = new BoxView
			{
				BackgroundColor = (Color)Ressource("JauneOBVETEC"),
				HeightRequest = 3,
				VerticalOptions = LayoutOptions.End,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};
			entete.Children.Add(ligneEntete, 0, 3, 0, 1);

			// boutons nous ecrire
			GridBtn = new Grid { Margin = new Thickness(10) };
			GridBtn.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
			GridBtn.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
			GridBtn.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			GridBtn.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });

			var boutonJustificatif = new Button
			{
				AutomationId = "buttonMessagerie",
				Style = (Style)Ressource("RoundedButton"),
				Text = Traduire("MenuPageButtonMessagerie"),
				FontSize = 16,
				BackgroundColor = (Color)Ressource("VioletLegerOBVETEC"),
				TextColor = Color.White
			};
			boutonJustificatif.Clicked += OnTapButtonTransmettreJustificatif;
			boutonJustificatif.SetBinding(VisualElement.IsVisibleProperty, "Nousecrire_Webtransfert");
			GridBtn.Children.Add(boutonJustificatif, 0, 0);

			var labelOu = new Label
			{
				Text = Traduire("ou"),
				FontSize = 16,
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center,
				TextColor = (Color)Ressource("VioletOBVETEC")
			};
			labelOu.SetBinding(VisualElement.IsVisibleProperty, "IsNousEcrireDemandeEtWTDisponible");
			GridBtn.Children.Add(labelOu, 1, 0);

			var boutonDemande = new Button
			{
				AutomationId = "buttonMessagerie",
				Style = (Style)Ressource("RoundedButton"),
				Text = Traduire("BoutonEffectuerUneDemande"),
				FontSize = 16,
				BackgroundColor = (Color)Ressource("VioletLegerOBVETEC"),
				TextColor = Color.White
			};
			boutonDemande.Clicked += OnTapButtonEffectuerUneDemande;
			boutonDemande.SetBinding(VisualElement.IsVisibleProperty, "Nousecrire_Demande");
			GridBtn.Children.Add(boutonDemande, 2, 0);

			var zoneNousEcrire = new StackLayout { Spacing = 0 };
			zoneNousEcrire.SetBinding(VisualElement.IsVisibleProperty, "IsNousEcrireDisponible");
			zoneNousEcrire.Children.Add(GridBtn);

			// titre de la liste
			var labelMesDemandes = new Label
			{
				Text = Traduire("LabelPageMesDemandes"),
				TextColor = (Color)Ressource("VioletOBVETEC"),
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center
			};
			labelMesDemandes.SetValue(Label.FontProperty, new FontTypeConverter().ConvertFromInvariantString("16"));
			var zoneMesDemandes = new StackLayout { Spacing = 10 };
			zoneMesDemandes.Children.Add(labelMesDemandes);

			// liste des demandes
			listViewDemande = new ListView(ListViewCachingStrategy.RecycleElement)
			{
				SeparatorColor = (Color)Ressource("VioletOBVETEC"),
				HasUnevenRows = true,
				VerticalOptions = LayoutOptions.FillAndExpand,
				ItemTemplate = selecteur
			};
			listViewDemande.SetBinding(ListView.ItemsSourceProperty, "ListViewItems");

			var zoneListe = new StackLayout
			{
				Spacing = 10,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			zoneListe.SetBinding(VisualElement.IsVisibleProperty, new Binding("ListViewEmpty", converter: inverter));
			zoneListe.Children.Add(listViewDemande);

			var labelAucuneDemande = new Label
			{
				Text = Traduire("DemandePageLabelAucuneDemande"),
				TextColor = (Color)Ressource("VioletOBVETEC"),
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center
			};
			labelAucuneDemande.SetValue(Label.FontProperty, new FontTypeConverter().ConvertFromInvariantString("Italic"));
			var zoneListeVide = new StackLayout
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};
			zoneListeVide.SetBinding(VisualElement.IsVisibleProperty, "ListViewEmpty");
			zoneListeVide.Children.Add(labelAucuneDemande);

			var zoneChargee = new StackLayout();
			zoneChargee.SetBinding(VisualElement.IsVisibleProperty, "IsLoaded");
			zoneChargee.Children.Add(zoneListe);
			zoneChargee.Children.Add(zoneListeVide);

			// chargement en cours
			var indicateurChargement = new ActivityIndicator { Color = (Color)Ressource("VioletOBVETEC") };
			indicateurChargement.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("IsLoaded", converter: inverter));
			var labelChargement = new Label
			{
				Text = Traduire("ActivityIndicatorChargement"),
				TextColor = (Color)Ressource("VioletOBVETEC"),
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.Center
			};
			labelChargement.SetValue(Label.FontProperty, new FontTypeConverter().ConvertFromInvariantString("Italic"));
			var zoneChargement = new StackLayout
			{
				VerticalOptions = LayoutOptions.CenterAndExpand,
				HorizontalOptions = LayoutOptions.CenterAndExpand
			};
			zoneChargement.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoaded", converter: inverter));
			zoneChargement.Children.Add(indicateurChargement);
			zoneChargement.Children.Add(labelChargement);

			var corps = new StackLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			corps.Children.Add(zoneNousEcrire);
			corps.Children.Add(zoneMesDemandes);
			corps.Children.Add(zoneChargee);
			corps.Children.Add(zoneChargement);

			// barre de navigation
			var barre = new ContentView { Content = new BarPage { IsMessagerie = true } };

			var principal = new StackLayout
			{
				Spacing = 0,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			AbsoluteLayout.SetLayoutFlags(principal, AbsoluteLayoutFlags.All);
			AbsoluteLayout.SetLayoutBounds(principal, new Rectangle(0, 0, 1, 1));
			principal.Children.Add(entete);
			principal.Children.Add(corps);
			principal.Children.Add(barre);

			var occupe = new ActivityIndicatorApp();
			occupe.SetBinding(ActivityIndicatorApp.IsBusyProperty, "IsBusy");

			var racine = new AbsoluteLayout
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 20, 0, 0) : new Thickness(0)
			};
			racine.Children.Add(principal);
			racine.Children.Add(occupe);

			Content = racine;
		}


        /// <summary>
        /// Builds the cell with status icons: a narrow column 0 holds three icons stacked over all
        /// three rows, and column 1 holds title, reference and date. Of the three icons and three
        /// date labels, only those whose flag is true are visible. Pending and in-progress requests
        /// show the opening date, and finished ones show the closing date.
        /// </summary>
        ViewCell CreerCelluleDemandeNonGS()
        {
            var viewCell = new ViewCell();
            viewCell.BindingContextChanged += OnBindingContextChangedDemande;

            var grid = new Grid { Padding = new Thickness(0, 10, 0, 10) };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });

            grid.Children.Add(CreateStatusIcon("EN_ATTENTE", Color.FromRgb(242, 139, 43), "isEnAttente"));
            grid.Children.Add(CreateStatusIcon("EN_COURS", Color.FromRgb(125, 92, 163), "isEnCours"));
            grid.Children.Add(CreateStatusIcon("TERMINE", Color.FromRgb(131, 183, 23), "isTermine"));

            var libelle = new Label
            {
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.WordWrap,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = (Color)FindResource("VioletOBVETEC")
            };
            libelle.SetBinding(Label.TextProperty, "demande.libelle");
            Grid.SetRow(libelle, 0);
            Grid.SetColumn(libelle, 1);
            grid.Children.Add(libelle);

            var reference = new Label
            {
                FontSize = 14,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = (Color)FindResource("VioletOBVETEC")
            };
            // The reference line is the request id formatted as "Référence : {id}".
            reference.SetBinding(Label.TextProperty, new Binding("demande.id", stringFormat: "Référence : {0}"));
            Grid.SetRow(reference, 1);
            Grid.SetColumn(reference, 1);
            grid.Children.Add(reference);

            grid.Children.Add(CreateDateLabel("demande.dateOuverture", "isEnAttente"));
            grid.Children.Add(CreateDateLabel("demande.dateOuverture", "isEnCours"));
            grid.Children.Add(CreateDateLabel("demande.dateFermeture", "isTermine"));

            viewCell.View = grid;
            return viewCell;
        }

        /// <summary>
        /// The icon glyph is the string resource named by iconKey, drawn in the MaterialIcons font
        /// family. The icon spans the three rows of the first column.
        /// </summary>
        Label CreateStatusIcon(string iconKey, Color color, string visibilityPath)
        {
            var icon = new Label
            {
                FontFamily = (OnPlatform<string>)FindResource("MaterialIcons"),
                Text = (string)FindResource(iconKey),
                FontSize = 40,
                TextColor = color,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            };
            icon.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            Grid.SetRow(icon, 0);
            Grid.SetColumn(icon, 0);
            Grid.SetRowSpan(icon, 3);
            return icon;
        }

        Label CreateDateLabel(string datePath, string visibilityPath)
        {
            var date = new Label
            {
                FontSize = 14,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = (Color)FindResource("VioletOBVETEC")
            };
            date.SetBinding(Label.TextProperty, datePath);
            date.SetBinding(VisualElement.IsVisibleProperty, visibilityPath);
            Grid.SetRow(date, 2);
            Grid.SetColumn(date, 1);
            return date;
        }

        /// <summary>
        /// Looks in page resources first, then in application resources.
        /// </summary>
        object FindResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }


        /// <summary>
        /// Builds the other cell: one column without status icons, the title truncated at its end,
        /// and always the opening date whatever the status. It returns object to match the
        /// DataTemplate factory it is passed to.
        /// </summary>
        private object CreerCelluleDemandeGS()
        {
            var cell = new ViewCell();
            cell.BindingContextChanged += OnBindingContextChangedDemande;

            var grid = new Grid
            {
                Padding = new Thickness(20d, 10d),
                RowDefinitions =
                {
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto },
                    new RowDefinition { Height = GridLength.Auto }
                }
            };

            var libelle = new Label
            {
                FontSize = 16,
                FontAttributes = FontAttributes.Bold,
                LineBreakMode = LineBreakMode.TailTruncation,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = GetVioletColor()
            };
            libelle.SetBinding(Label.TextProperty, "demande.libelle");
            Grid.SetRow(libelle, 0);
            grid.Children.Add(libelle);

            var reference = new Label
            {
                FontSize = 14,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = GetVioletColor()
            };
            reference.SetBinding(Label.TextProperty, "demande.id", stringFormat: "Référence : {0}");
            Grid.SetRow(reference, 1);
            grid.Children.Add(reference);

            var dateOuverture = new Label
            {
                FontSize = 14,
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Start,
                TextColor = GetVioletColor()
            };
            dateOuverture.SetBinding(Label.TextProperty, "demande.dateOuverture");
            Grid.SetRow(dateOuverture, 2);
            grid.Children.Add(dateOuverture);

            cell.View = grid;
            return cell;
        }

        /// <summary>
        /// Does the same lookup as FindResource for the violet colour, but also tolerates page
        /// Resources being null.
        /// </summary>
        private Color GetVioletColor()
        {
            if (Resources != null && Resources.TryGetValue("VioletOBVETEC", out var value))
                return (Color)value;
            return (Color)Application.Current.Resources["VioletOBVETEC"];
        }
    }
}
