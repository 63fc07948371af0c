using System.Linq;
using OBVETEC.Converters;
using OBVETEC.Pages.DataTemplateSelectors;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
	public partial class SuiviDemandes : ContentPage
	{
		// initialiser le model de la page
		SuiviDemandesModel model = new SuiviDemandesModel();

		private Grid GridBtn;
		private ListView listViewDemande;

		/// <summary>
		/// Loads with the "TransferMethode" preference, defaulting to true when unset; the call is
		/// not awaited, so the page shows the loading zone until IsLoaded.
		/// </summary>
		public SuiviDemandes()
		{
            InitializeComponent();

            // Initier le binding de la page
            BindingContext = model;

			// initialiser la page avec TransferMethod
			// true pour ordinaire, false pour GS
			model.LoadAsync(Preferences.Get("TransferMethode", true));
		}

		/// <summary>
		/// Builds the page in code; resources must be set before any Ressource lookup so page keys
		/// take precedence over application keys.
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
				SeparatorColor = Color.FromRgb(78, 37, 131),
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
	}
}
