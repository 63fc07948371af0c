using System;

using OBVETEC.Control;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using static OBVETEC.Control.AutocompleteEntry;
using OBVETEC.Class;
using OBVETEC.Managers;
using OBVETEC.Converters;
using Xamarin.Essentials;
using CustomMap;
using OBVETEC.Helpers;
using System.Collections.Generic;
using System.Threading.Tasks;
using OBVETEC.Extension;
using System.Linq;
using Microsoft.AppCenter.Analytics;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfessionnelSantePage : ContentPage
    {
        #region CONSTRUCTEUR 
        // CONSTRUCTEUR
        public ProfessionnelSantePage()
        {
            // This calls the hand-written InitializeComponent below, which builds the whole page
            // in code.
            InitializeComponent();
        }
        #endregion

        #region VARIABLES 
        // VARIABLES
        SimpleCustomPicker pickerTypeProfessionnel;
        /// <summary>
        /// Two postal entries exist; which one is visible is chosen at construction by
        /// Device.RuntimePlatform.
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
            // The padding is set through the bindable property on MyEntryCell rather than through
            // an initializer.
            entry.SetValue(MyEntryCell.LeftPaddingProperty, 5d);
            return entry;
        }

        static string Translate(string key)
        {
            // ProvideValue is called with a null service provider, so the extension must resolve
            // the key without any XAML context.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        static T GetStaticResource<T>(string key)
        {
            // Throws if the key is missing from the application resources, or if the stored value
            // is not of type T.
            return (T)Application.Current.Resources[key];
        }
        #endregion

        #region BOUTON EVENT
        // BOUTON EVENT
        async void Click_Back(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        async void Click_Sante_Clair(object sender, System.EventArgs e)
        {
            this.IsBusy = true;
            // Yielding briefly lets the busy indicator render before the keyboard is hidden and
            // the modal page is built.
            await Task.Delay(10); // Delai temporaire pour que l'Indicateur soit animé
            
            // Cache le clavier
            HelperIdioma.HideKeyPad();
            NavigationPage np = new NavigationPage(new SanteClairPage(MainViewModel.GetInstance().ProfessionnelSante));
            await Navigation.PushModalAsync(np);
            // IsBusy is only reset after PushModalAsync completes; if the push throws, the
            // indicator stays on.
            this.IsBusy = false;
        }

        async void Click_Localisation(object sender, EventArgs e)
        {
            this.IsBusy = true;
            await Task.Delay(10); // Delai temporaire pour que l'Indicateur soit animé
            
            // Cache le clavier
            HelperIdioma.HideKeyPad();
            
            // Géolocalisation
            await Geolocalised_User();
            
            // Listes professionnel de santé
            await ListProfessionnelSante_Localisation();
            
            // If geolocation or the search throws, this line is skipped and the page stays busy,
            // because async void handlers have no caller to catch the error.
            this.IsBusy = false;
        }

        async void Click_Postal(object sender, System.EventArgs e)
        {
            if (Device.RuntimePlatform == Device.iOS)
            {
                // Android and iOS each have their own postal entry and only the one for the
                // running platform is visible, so validation reads that one. A valid code is
                // exactly five characters and may not start with "0"; null counts as invalid.
                if (entryPostalIOS.Text == null || entryPostalIOS.Text.Length != 5 || entryPostalIOS.Text.StartsWith("0"))
                {
                    // On an invalid code the unavailability banner is cleared before the alert, so
                    // it does not stay up from an earlier search.
                    IsTrouverPraticienIndisponible = false;
                    await DisplayAlert(AppResources.erreur, AppResources.erreur_cp, AppResources.ok);
                    return;
                }
            }
            else
            {
                if (entryPostalAndroid.Text == null || entryPostalAndroid.Text.Length != 5 || entryPostalAndroid.Text.StartsWith("0"))
                {
                    IsTrouverPraticienIndisponible = false;
                    await DisplayAlert(AppResources.erreur, AppResources.erreur_cp, AppResources.ok);
                    return;
                }
            }

            this.IsBusy = true;
            await Task.Delay(10); // Delai temporaire pour que l'Indicateur soit animé
                                  // Analyse du click sur le bouton
            var properties = new System.Collections.Generic.Dictionary<string, string> {
                { "OBVETEC", "Click_ProfessionnelSante_Postal" }
            };
            Analytics.TrackEvent("Clicked" , properties);
            // Cache le clavier
            HelperIdioma.HideKeyPad();
            
            // Listes professionnel de santé
            await ListProfessionnelSante_Postal();
            
            this.IsBusy = false;
        }

        async void Tap_List_Button(object sender, System.EventArgs e)
        {
            this.IsBusy = true;
            await Task.Delay(10); // Delai temporaire pour que l'Indicateur soit animé

            // Analyse du click sur le bouton
            var properties = new System.Collections.Generic.Dictionary<string, string> {
                { "OBVETEC", "Click_ProfessionnelSante_List_Button" }
            };
            Analytics.TrackEvent("Clicked" , properties);
            // Affiche la liste des praticiens
            IsNbResultatDisplay = true;
            // List mode: the list is shown and the icons swap so the list button looks selected.
            IsListeDisplay = true;
            ListButtonImage = "fleche_gauche_white.png";
            MapButtonImage = "localisation.png";

            this.IsBusy = false;
        }

        async void Tap_Map_Button(object sender, System.EventArgs e)
        {
            this.IsBusy = true;
            await Task.Delay(10); // Delai temporaire pour que l'Indicateur soit animé

            // Analyse du click sur le bouton
            var properties = new System.Collections.Generic.Dictionary<string, string> {
                { "OBVETEC", "Click_ProfessionnelSante_Map_Button" }
            };
            Analytics.TrackEvent("Clicked" , properties);
            // Affiche la carte et la liste des praticiens
            IsNbResultatDisplay = true;
            // Map mode only hides the list; the map container's visibility is bound to
            // IsMapDisplay, which this handler does not set.
            IsListeDisplay = false;
            ListButtonImage = "fleche_gauche_blue.png";
            MapButtonImage = "map.png";
            this.IsBusy = false;
        }
        #endregion

        #region EVENT
        // EVENT
        async void pickerTypeProfessionnel_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.IsBusy = true;
            await Task.Delay(10); // Delai temporaire pour que l'Indicateur soit animé

            HelperIdioma.HideKeyPad();
            
            // Same rule as Click_Postal: a type change only reruns the search when the visible
            // entry already holds a valid postal code; otherwise it just clears the banner and
            // waits for a search.
            string codePostal = Device.RuntimePlatform == Device.iOS ? entryPostalIOS.Text : entryPostalAndroid.Text;
            if (codePostal == null || codePostal.Length != 5 || codePostal.StartsWith("0"))
            {
                IsTrouverPraticienIndisponible = false;
            }
            else
            {
                await ListProfessionnelSante_Postal();
            }
            
            this.IsBusy = false;
        }
        #endregion
    }
}
