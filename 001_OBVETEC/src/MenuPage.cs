/*
 * Builds the page's view tree in code: a 3:3:4 grid holding a bound image carousel, a
 * reimbursement list or empty label, and quick-access buttons that share cells, each shown by a
 * bound flag.
 */
using OBVETEC.Converters;
using OBVETEC.Pages;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.StyleSheets;
using Xamarin.Forms.Xaml;

namespace OBVETEC
{
    public partial class MenuPage : ContentPage
    {
        private MenuPage MyMenuPage;
        private CarouselView carouselView;
        private IndicatorView indicatorView;
        private ContentView contenuRemboursements;
        private ListView listViewRemboursements;

        /// <summary>
        /// Calls the markup extension directly with no service provider, so text is resolved once
        /// at build time.
        /// </summary>
        private static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        private void InitializeComponent()
        {
            MyMenuPage = this;
            Resources = new ResourceDictionary();
            Resources.Add("inverter", new NegateBooleanConverter());
            Shell.SetTitleView(this, new HeaderTitleView());

            StackLayout mainStack = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 20, 0, 0) : new Thickness(0)
            };

            Grid mainGrid = new Grid();
            mainGrid.RowSpacing = 0;
            mainGrid.VerticalOptions = LayoutOptions.FillAndExpand;
            mainGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(4, GridUnitType.Star) });

            StackLayout _stackBandeauIndispo = new StackLayout
            {
                Spacing = 0,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
            };
            Grid.SetRow(_stackBandeauIndispo, 0);
            _stackBandeauIndispo.SetBinding(IsVisibleProperty, new Binding("Accueil_BandeauInfos"));

            Grid gridBandeauIndispo = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(30, GridUnitType.Absolute)},
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star)},
                    new ColumnDefinition { Width = new GridLength(30, GridUnitType.Absolute)}
                },
                RowDefinitions =
                {
                    new RowDefinition {Height = new GridLength(1, GridUnitType.Star)},
                    new RowDefinition { Height = new GridLength(30, GridUnitType.Absolute)}
                }
            };

            #region banniere avec slide
            indicatorView = new IndicatorView
            {
                IndicatorColor = Color.LightGray,
                SelectedIndicatorColor = Color.Black,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetRow(indicatorView, 1);
            Grid.SetColumn(indicatorView, 0);
            Grid.SetColumnSpan(indicatorView, 3);

            CarouselView carouselBanniere = new CarouselView
            {
                HeightRequest = 100,
                IndicatorView = indicatorView,
                ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Horizontal),
                ItemTemplate = new DataTemplate(() =>
                {
                    Image image = new Image()
                    {
                    };

                    image.SetBinding(Image.SourceProperty, "ImageBanTextSpinner");

                    return image;
                })
            };
            Grid.SetRow(carouselBanniere, 0);
            Grid.SetColumn(carouselBanniere, 0);
            Grid.SetColumnSpan(carouselBanniere, 3);
            carouselBanniere.SetBinding(ItemsView.ItemsSourceProperty, new Binding("spinnerItems"));
            carouselView = carouselBanniere;

            Image swipeLeft = new Image
            {
                Source = "chevron.png",
                Rotation = 180,
                Margin = new Thickness(15, 0, 0, 0),
            };
            Grid.SetRow(swipeLeft, 0);
            Grid.SetColumn(swipeLeft, 0);

            TapGestureRecognizer swipeLeftTap = new TapGestureRecognizer();
            swipeLeftTap.Tapped += Swipe_Left;
            swipeLeft.GestureRecognizers.Add(swipeLeftTap);

            Image swipeRight = new Image
            {
                Source = "chevron.png",
                Margin = new Thickness(0, 0, 15, 0),
            };
            Grid.SetRow(swipeRight, 0);
            Grid.SetColumn(swipeRight, 2);

            TapGestureRecognizer swipeRightTap = new TapGestureRecognizer();
            swipeRightTap.Tapped += Swipe_Right;
            swipeRight.GestureRecognizers.Add(swipeRightTap);

            gridBandeauIndispo.Children.Add(carouselBanniere);
            gridBandeauIndispo.Children.Add(swipeLeft);
            gridBandeauIndispo.Children.Add(swipeRight);
            gridBandeauIndispo.Children.Add(indicatorView);
            #endregion

            _stackBandeauIndispo.Children.Add(gridBandeauIndispo);
            mainGrid.Children.Add(_stackBandeauIndispo);

            StackLayout stackRemboursements = new StackLayout()
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            Grid.SetRow(stackRemboursements, 1);

            Grid gridRemboursements = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 0, 0, 5),
                RowSpacing = 0,
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(30, GridUnitType.Absolute) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(25, GridUnitType.Absolute) }
                }
            };

            StackLayout stackLibelleMesRemboursement = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(5, 5, 5, 5),
                Spacing = 0
            };
            Grid.SetRow(stackLibelleMesRemboursement, 0);

            Label mesRemboursementLabel = new Label
            {
                Margin = new Thickness(5, 0, 5, 0),
                Text = Translate("MenuPageLabelRemboursements"),
                Style = (Style)Application.Current.Resources["TitlePageStyleLeft"]
            };
            stackLibelleMesRemboursement.Children.Add(mesRemboursementLabel);
            
            BoxView boxLineTop = new BoxView
            {
                Margin = new Thickness(5, 0, 5, 0),
                BackgroundColor = ((Color)Application.Current.Resources["JauneOBVETEC"]),
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            stackLibelleMesRemboursement.Children.Add(boxLineTop);

            IndisponibiliteView indisponibleMesRemboursement = new IndisponibiliteView()
            {
            };
            indisponibleMesRemboursement.SetBinding(IsVisibleProperty, new Binding("IsRemboursementSanteIndisponible"));

            stackLibelleMesRemboursement.Children.Add(indisponibleMesRemboursement);

            ListView listeRemboursements = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                Margin = new Thickness(0, 5, 0, 0),
                RowHeight = 35,
                SeparatorColor = ((Color)Application.Current.Resources["VioletOBVETEC"]),
                ItemTemplate = new DataTemplate(() =>
                {
                    Label remboursementText = new Label
                    {
                        VerticalTextAlignment = TextAlignment.Center,
                        HorizontalTextAlignment = TextAlignment.Center,
                        TextColor = ((Color)Application.Current.Resources["VioletOBVETEC"]),
                        Font = Font.SystemFontOfSize(16, FontAttributes.Bold)
                    };

                    remboursementText.SetBinding(Label.TextProperty, "detailLibelle");

                    return new ViewCell
                    {
                        View = new ContentView()
                        {
                            HorizontalOptions = LayoutOptions.CenterAndExpand,
                            Margin = new Thickness(5, 0, 5, 0),
                            Content = remboursementText
                        }
                    };
                }),
            };
            listeRemboursements.SetBinding(ListView.ItemsSourceProperty, new Binding("ListViewItems"));
            listeRemboursements.SetBinding(IsVisibleProperty, new Binding("ListViewEmpty", converter: (IValueConverter)Resources["inverter"]));
            listeRemboursements.ItemTapped += Click_DetailRemboursement;
            listViewRemboursements = listeRemboursements;

            ContentView contenuMesRemboursements = new ContentView()
            {
                Content = listeRemboursements,
            };
            Grid.SetRow(contenuMesRemboursements, 1);
            contenuMesRemboursements.SetBinding(IsVisibleProperty, new Binding("Remboursements"));
            contenuRemboursements = contenuMesRemboursements;

            Label remboursementEmpty = new Label
            {
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = ((Color)Application.Current.Resources["VioletOBVETEC"]),
                Font = Font.SystemFontOfSize(16, FontAttributes.Italic),
                Text = Translate("MenuPageLabelAucunRemboursement"),
            };
            Grid.SetRow(remboursementEmpty, 1);
            remboursementEmpty.SetBinding(Label.IsVisibleProperty, new Binding("ListViewEmpty"));

            ContentView contenuVoirPlus = new ContentView()
            {
                Margin = new Thickness(0, 5, 0, 0),
                Content = new Label()
                {
                    Text = Translate("MenuPageLabelVoirPlus"),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    TextColor = Color.Orange,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Font = Font.SystemFontOfSize(16)
                },
            };
            Grid.SetRow(contenuVoirPlus, 2);
            contenuVoirPlus.SetBinding(IsVisibleProperty, new Binding("Menu_Mesremboursements"));

            TapGestureRecognizer voirPlusTap = new TapGestureRecognizer();
            voirPlusTap.Tapped += Click_Remboursements;
            contenuVoirPlus.Content.GestureRecognizers.Add(voirPlusTap);

            gridRemboursements.Children.Add(stackLibelleMesRemboursement);
            gridRemboursements.Children.Add(contenuMesRemboursements);
            gridRemboursements.Children.Add(contenuVoirPlus);
            gridRemboursements.Children.Add(remboursementEmpty);
            stackRemboursements.Children.Add(gridRemboursements);

            #region accèsRapide
            StackLayout stackBlocAccesRapide = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
            };
            Grid.SetRow(stackBlocAccesRapide, 2);

            StackLayout stackAccesRapide = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(5, 5, 5, 5),
                Spacing = 0
            };

            BoxView boxLineAccesRapide = new BoxView
            {
                Margin = new Thickness(5, 0, 5, 0),
                BackgroundColor = ((Color)Application.Current.Resources["JauneOBVETEC"]),
                HeightRequest = 1,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };

            Label accesRapideLabel = new Label
            {
                Margin = new Thickness(5, 0, 5, 0),
                Text = Translate("MenuPageLabelAccesRapide"),
                Style = (Style)Application.Current.Resources["TitlePageStyleLeft"]
            };

            stackAccesRapide.Children.Add(accesRapideLabel);
            stackAccesRapide.Children.Add(boxLineAccesRapide);

            Grid gridAccesRapide = new Grid
            {
                RowSpacing = 5,
                Padding = new Thickness(0, 0, 0, 0),
                Margin = new Thickness(5, 5, 5, 5),
                VerticalOptions = LayoutOptions.FillAndExpand,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                },
                RowDefinitions =
                {
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                    new RowDefinition { Height = new GridLength(1, GridUnitType.Star) },
                }
            };

            Button messagerieButton = new Button
            {
                AutomationId = "buttonMessagerie",
                Style = (Style)Application.Current.Resources["RoundedButton"],
                Text = Translate("MenuPageButtonMessagerie"),
                BackgroundColor = ((Color)Application.Current.Resources["VioletLegerOBVETEC"]),
                TextColor = Color.White
            };
            Grid.SetRow(messagerieButton, 0);
            Grid.SetColumn(messagerieButton, 0);
            messagerieButton.SetBinding(IsVisibleProperty, new Binding("Nousecrire_Webtransfert"));
            messagerieButton.Clicked += Click_Messagerie;

            Button contratButton = new Button()
            {
                AutomationId = "buttonContrat",
                Style = (Style)Application.Current.Resources["RoundedButton"],
                Text = Translate("MenuPageButtonCarte"),
                BackgroundColor = ((Color)Application.Current.Resources["VioletLegerOBVETEC"]),
                TextColor = Color.White
            };
            Grid.SetRow(contratButton, 0);
            Grid.SetColumn(contratButton, 1);

            contratButton.SetBinding(IsVisibleProperty, new Binding("Menu_Contrat_Avec_Carte_TP"));
            contratButton.Clicked += Click_CarteTiersPayant;

            Button contratWithoutButton = new Button()
            {
                AutomationId = "buttonContrat",
                Style = (Style)Application.Current.Resources["RoundedButton"],
                Text = Translate("MenuPageButtonContrat"),
                BackgroundColor = ((Color)Application.Current.Resources["VioletLegerOBVETEC"]),
                TextColor = Color.White
            };
            Grid.SetRow(contratWithoutButton, 0);
            Grid.SetColumn(contratWithoutButton, 1);

            contratWithoutButton.SetBinding(IsVisibleProperty, new Binding("Menu_Contrat_Sans_Carte_TP"));
            contratWithoutButton.Clicked += Click_CarteTiersPayant;

            Button praticienButton = new Button()
            {
                AutomationId = "buttonPraticien",
                Style = (Style)Application.Current.Resources["RoundedButton"],
                Text = Translate("MenuPageButtonProfessionnel"),
                BackgroundColor = ((Color)Application.Current.Resources["VioletLegerOBVETEC"]),
                TextColor = Color.White
            };
            Grid.SetRow(praticienButton, 1);
            Grid.SetColumn(praticienButton, 0);

            praticienButton.SetBinding(IsVisibleProperty, new Binding("Menu_Trouverunpraticien"));
            praticienButton.Clicked += Click_ProfessionnelSante;

            Button infosPersonnellesButton = new Button()
            {
                AutomationId = "buttonInformationsPersonnelles",
                Style = (Style)Application.Current.Resources["RoundedButton"],
                Text = Translate("MenuPageButtonInfosPerso"),
                BackgroundColor = ((Color)Application.Current.Resources["VioletLegerOBVETEC"]),
                TextColor = Color.White
            };
            Grid.SetRow(infosPersonnellesButton, 1);
            Grid.SetColumn(infosPersonnellesButton, 1);

            infosPersonnellesButton.SetBinding(IsVisibleProperty, new Binding("Accueil_InformationsPersonnelles"));
            infosPersonnellesButton.Clicked += Click_InfomationsPersonnelles;

            Button preventionPlurielleButton = new Button()
            {
                AutomationId = "buttonPreventionPlurielle",
                Style = (Style)Application.Current.Resources["RoundedButton"],
                BackgroundColor = ((Color)Application.Current.Resources["VioletLegerOBVETEC"]),
                TextColor = Color.White,
                Text = Translate("PreventionPlurielleBtConsulterSite")
            };
            Grid.SetRow(preventionPlurielleButton, 1);
            Grid.SetColumn(preventionPlurielleButton, 0);
            Grid.SetColumnSpan(preventionPlurielleButton, 2);

            preventionPlurielleButton.SetBinding(IsVisibleProperty, new Binding("IsPermissionPreventionPlurielle"));
            preventionPlurielleButton.Clicked += Click_PreventionPlurielle;

            gridAccesRapide.Children.Add(messagerieButton);
            gridAccesRapide.Children.Add(contratButton);
            gridAccesRapide.Children.Add(contratWithoutButton);
            gridAccesRapide.Children.Add(praticienButton);
            gridAccesRapide.Children.Add(infosPersonnellesButton);
            gridAccesRapide.Children.Add(preventionPlurielleButton);

            stackBlocAccesRapide.Children.Add(stackAccesRapide);
            stackBlocAccesRapide.Children.Add(gridAccesRapide);
            #endregion accèsRapide

            mainGrid.Children.Add(stackRemboursements);
            mainGrid.Children.Add(stackBlocAccesRapide);

            mainStack.Children.Add(mainGrid);
            Content = mainStack;
        }
    }
}
