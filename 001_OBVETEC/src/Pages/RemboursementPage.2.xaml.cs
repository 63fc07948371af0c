using System;
using System.Linq;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using OBVETEC.Interface;
using OBVETEC;
using OBVETEC.Converters;
using Xamarin.Essentials;

namespace OBVETEC.Pages
{
    /// <summary>
    /// This view presents the remboursement list.
    /// </summary>
    [QueryProperty("GetActiverMode", "getActiverMode")]
    public partial class RemboursementPage : ContentPage
    {
        ViewModels.RemboursementPageViewModel _viewModel;

        RemboursementPage MyRemboursementPage;
        ListView listViewRemboursement;
        Grid GridTmp;
        Button buttonTmp;
        ListView listViewRemboursementPrevoyance;
        Grid GridTmpPrev;
        Button buttonTmpPrev;

        /// <summary>
        /// Constructor. Initializes the viewmodel and the view.
        /// </summary>
        public RemboursementPage()
        {
            // The viewmodel must be the BindingContext before InitializeComponent runs, because
            // every binding created there resolves against it.
            BindingContext = this._viewModel = new ViewModels.RemboursementPageViewModel((ShellApp)Shell.Current, Navigation);
            InitializeComponent();
        }

        private async void GetActiverMode(string activerMode)
        {
            // Waits half a second before switching mode, presumably so the viewmodel's mode flags
            // are set before they are read.
            await Task.Delay(500);
            // Santé is chosen only when the query asks for it and the viewmodel is already in
            // Santé mode. Any other value, including null, falls back to Prévoyance.
            if (activerMode == "Sante" && this._viewModel.ModeSante)
                this.ActiverModeSante(null, null);
            else
                this.ActiverModePrevoyance(null, null);
        }

        /// <summary>
        /// Builds the page layout: header, mode buttons, the Santé and Prévoyance lists and the busy indicator.
        /// </summary>
        private void InitializeComponent()
        {
            MyRemboursementPage = this;
            Resources = new ResourceDictionary();
            Resources.Add("inverter", new NegateBooleanConverter());
            Shell.SetTitleView(this, new HeaderTitleView());

            var inverter = (IValueConverter)FindResource("inverter");
            var separatorColor = Color.FromHex("#4E2583");

            var layout = new AbsoluteLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = Device.RuntimePlatform == Device.iOS ? new Thickness(0, 20, 0, 0) : new Thickness()
            };

            var mainStack = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            AbsoluteLayout.SetLayoutFlags(mainStack, AbsoluteLayoutFlags.All);
            AbsoluteLayout.SetLayoutBounds(mainStack, new Rectangle(0, 0, 1, 1));

            // Header with back arrow and title
            var header = new Grid
            {
                RowSpacing = 0,
                RowDefinitions = { new RowDefinition { Height = 40 } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                }
            };
            header.Children.Add(new Image
            {
                AutomationId = "imgBack",
                Source = "fleche_precedent.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 10, 0, 10)
            }, 0, 0);
            var backArea = new BoxView
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            var backTap = new TapGestureRecognizer();
            backTap.Tapped += Click_Back;
            backArea.GestureRecognizers.Add(backTap);
            header.Children.Add(backArea, 0, 0);
            header.Children.Add(new Label
            {
                Text = Translate("RemboursementPageLabelTitre"),
                Style = (Style)FindResource("TitlePageStyle")
            }, 0, 3, 0, 1);
            header.Children.Add(new BoxView
            {
                BackgroundColor = (Color)FindResource("JauneOBVETEC"),
                HeightRequest = 3,
                VerticalOptions = LayoutOptions.End,
                HorizontalOptions = LayoutOptions.FillAndExpand
            }, 0, 3, 0, 1);
            mainStack.Children.Add(header);

            // Santé / Prévoyance switch
            var modes = new Grid
            {
                Margin = new Thickness(10, 5),
                RowDefinitions = { new RowDefinition { Height = 40 } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                }
            };
            modes.Children.Add(CreateModeButton("RemboursementPageBoutonSante", 0, "ModeSante", true, "RemboursementSanteActif", null));
            modes.Children.Add(CreateModeButton("RemboursementPageBoutonSante", 0, "ModeSante", false, "RemboursementSanteNonActif", ActiverModeSante));
            modes.Children.Add(CreateModeButton("RemboursementPageBoutonPrevoyance", 1, "ModePrevoyance", true, "RemboursementPrevoyanceActif", null));
            modes.Children.Add(CreateModeButton("RemboursementPageBoutonPrevoyance", 1, "ModePrevoyance", false, "RemboursementPrevoyanceNonActif", ActiverModePrevoyance));
            mainStack.Children.Add(modes);

            // Santé section
            var santeSection = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 5)
            };
            santeSection.SetBinding(VisualElement.IsVisibleProperty, "ModeSante");
            var santeIndisponible = new IndisponibiliteView();
            santeIndisponible.SetBinding(VisualElement.IsVisibleProperty, "IsRemboursementSanteIndisponible");
            santeSection.Children.Add(santeIndisponible);

            var santeListStack = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            santeListStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("ListViewEmpty", converter: inverter));
            listViewRemboursement = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                RowHeight = 40,
                SeparatorColor = separatorColor,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            listViewRemboursement.SetBinding(ListView.ItemsSourceProperty, "ListViewItems");
            listViewRemboursement.ItemTapped += Click_Detail;
            listViewRemboursement.ItemAppearing += listViewRemboursement_ItemAppearing;
            var santeTemplateLoader = new RemboursementSanteTemplate { root = this };
            var santeTemplate = new DataTemplate(santeTemplateLoader.LoadDataTemplate);
            santeTemplateLoader.parentValues = new object[] { santeTemplate, listViewRemboursement, santeListStack, santeSection, mainStack, layout, this };
            listViewRemboursement.ItemTemplate = santeTemplate;
            santeListStack.Children.Add(listViewRemboursement);
            santeSection.Children.Add(santeListStack);
            santeSection.Children.Add(CreateEmptyMessage("ListViewEmpty"));

            var santeFooter = new StackLayout { Spacing = 10 };
            santeFooter.Children.Add(CreateScrollHelp());
            GridTmp = CreateDownloadGrid("Remboursements_Telecharger_Releve_Mensuel", "buttonRelevesMensuels", "RemboursementPageButtonRelevesMensuels", onTap_btRelevesMensuels, out buttonTmp);
            santeFooter.Children.Add(GridTmp);
            santeSection.Children.Add(santeFooter);
            mainStack.Children.Add(santeSection);

            // Prévoyance section
            var prevoyanceSection = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 5)
            };
            prevoyanceSection.SetBinding(VisualElement.IsVisibleProperty, "ModePrevoyance");
            var prevoyanceIndisponible = new IndisponibiliteView();
            prevoyanceIndisponible.SetBinding(VisualElement.IsVisibleProperty, "IsRemboursementPrevoyanceIndisponible");
            prevoyanceSection.Children.Add(prevoyanceIndisponible);

            var prevoyanceListStack = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            prevoyanceListStack.SetBinding(VisualElement.IsVisibleProperty, new Binding("ListViewEmptyPrevoyance", converter: inverter));
            listViewRemboursementPrevoyance = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                SeparatorColor = separatorColor,
                RowHeight = 40,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            listViewRemboursementPrevoyance.SetBinding(ListView.ItemsSourceProperty, "ListViewItemsPrevoyance");
            listViewRemboursementPrevoyance.ItemTapped += Click_Detail_Prevoyance;
            var prevoyanceTemplateLoader = new RemboursementPrevoyanceTemplate { root = this };
            var prevoyanceTemplate = new DataTemplate(prevoyanceTemplateLoader.LoadDataTemplate);
            prevoyanceTemplateLoader.parentValues = new object[] { prevoyanceTemplate, listViewRemboursementPrevoyance, prevoyanceListStack, prevoyanceSection, mainStack, layout, this };
            listViewRemboursementPrevoyance.ItemTemplate = prevoyanceTemplate;
            prevoyanceListStack.Children.Add(listViewRemboursementPrevoyance);
            prevoyanceSection.Children.Add(prevoyanceListStack);
            prevoyanceSection.Children.Add(CreateEmptyMessage("ListViewEmptyPrevoyance"));

            var prevoyanceFooter = new StackLayout { Spacing = 10 };
            prevoyanceFooter.Children.Add(CreateScrollHelp());
            GridTmpPrev = CreateDownloadGrid("Remboursements_Telecharger_Decompte_Prevoyance", "buttonDecomptesPrevoyance", "RemboursementPageButtonDecomptesPrevoyance", onTap_btDecomptesPrevoyance, out buttonTmpPrev);
            prevoyanceFooter.Children.Add(GridTmpPrev);
            prevoyanceSection.Children.Add(prevoyanceFooter);
            mainStack.Children.Add(prevoyanceSection);

            // Bottom bar
            mainStack.Children.Add(new ContentView { Content = new BarPage { IsRemboursement = true } });

            layout.Children.Add(mainStack);

            var activityIndicator = new ActivityIndicatorApp();
            activityIndicator.SetBinding(ActivityIndicatorApp.IsBusyProperty, "IsBusy");
            layout.Children.Add(activityIndicator);

            Content = layout;
        }

        Button CreateModeButton(string textKey, int column, string modePath, bool active, string backgroundKey, EventHandler clicked)
        {
            var button = new Button
            {
                Padding = new Thickness(0),
                Text = Translate(textKey),
                Style = (Style)FindResource("RoundedButton"),
                TextColor = (Color)FindResource(active ? "RemboursementSantePrevoyanceTexteActif" : "RemboursementSantePrevoyanceTexteNonActif"),
                BackgroundColor = (Color)FindResource(backgroundKey)
            };
            Grid.SetColumn(button, column);
            Grid.SetColumnSpan(button, 1);
            // Each mode has two buttons in the same cell. The active one is bound directly to the
            // mode flag and has no click handler. The inactive one is bound to the negated flag
            // and carries the handler, so only one of the pair is ever visible.
            if (active)
            {
                button.SetBinding(VisualElement.IsVisibleProperty, modePath);
                button.FontAttributes = FontAttributes.Bold;
            }
            else
            {
                button.Clicked += clicked;
                // Relies on the "inverter" resource, which InitializeComponent adds before any
                // mode button is built.
                button.SetBinding(VisualElement.IsVisibleProperty, new Binding(modePath, converter: (IValueConverter)FindResource("inverter")));
            }
            return button;
        }

        StackLayout CreateEmptyMessage(string emptyPath)
        {
            var stack = new StackLayout
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            };
            stack.SetBinding(VisualElement.IsVisibleProperty, emptyPath);
            stack.Children.Add(new Label
            {
                Text = Translate("RemboursementPageLabelAucunRemboursement"),
                FontAttributes = FontAttributes.Italic,
                TextColor = (Color)FindResource("VioletOBVETEC"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center
            });
            return stack;
        }

        ContentView CreateScrollHelp()
        {
            var grid = new Grid
            {
                RowDefinitions = { new RowDefinition { Height = 35 } },
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) },
                    new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) }
                }
            };
            grid.Children.Add(new Image
            {
                Source = "chevron_gras.png",
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 10, 0, 5)
            }, 0, 0);
            grid.Children.Add(new Label
            {
                TextColor = Color.LightGray,
                Text = Translate("RemboursementPageAideScroll"),
                VerticalTextAlignment = TextAlignment.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label))
            }, 1, 0);
            grid.Children.Add(new Image
            {
                Source = "chevron_gras.png",
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(10, 10, 0, 5)
            }, 2, 0);

            var view = new ContentView
            {
                Margin = new Thickness(20, 0, 20, 0),
                Content = grid
            };
            // Visible only while more rows remain to be loaded.
            view.SetBinding(VisualElement.IsVisibleProperty, "hasNotLoadedLast");
            return view;
        }

        Grid CreateDownloadGrid(string visiblePath, string automationId, string textKey, EventHandler clicked, out Button button)
        {
            var grid = new Grid
            {
                Margin = new Thickness(10),
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
            };
            // The download button is visible only when the viewmodel flag bound by visiblePath is
            // true.
            grid.SetBinding(VisualElement.IsVisibleProperty, visiblePath);

            button = new Button
            {
                AutomationId = automationId,
                BackgroundColor = (Color)FindResource("VioletLegerOBVETEC"),
                Style = (Style)FindResource("RoundedButton"),
                Text = Translate(textKey),
                TextColor = Color.White,
                FontSize = 18,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            button.Clicked += clicked;
            grid.Children.Add(button, 0, 0);
            return grid;
        }

        object FindResource(string key)
        {
            // Looks in the page's own resources first, then falls back to the application
            // resources. A key found in neither throws from the application dictionary.
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            return Application.Current.Resources[key];
        }

        static string Translate(string key)
        {
            // Resolves the key through TranslateExtension with no service provider, so translation
            // cannot depend on the target element.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// Signals that this view will be displayed. As the viewmodel is displayed in Shell, we need to refresh the collection view.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The viewmodel lives on across Shell navigation, so the list is refreshed each time
            // the page appears.
            this._viewModel.RefreshListViewItems();
        }

        /// <summary>
        /// On tap handler for selecting the Santé remboursement mode.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event args.</param>
        void ActiverModeSante(object sender, EventArgs e)
        {
            // Points the shared ListViewItems at the Santé collection, so paging and the
            // itemAppearing index check act on the list being shown.
            this._viewModel.ListViewItems = this._viewModel.ListViewItemsSante;

            // The four flags are set as two complementary pairs, so exactly one button of each
            // pair is visible.
            this._viewModel.ButtonSanteNotVisible = false;
            this._viewModel.ButtonSanteVisible = true;
            this._viewModel.ButtonPrevoyanceNotVisible = true;
            this._viewModel.ButtonPrevoyanceVisible = false;
        }

       /// <summary>
       /// On tap handler for selecting the prevoyance mode.
       /// </summary>
       /// <param name="sender">Sender.</param>
       /// <param name="e">Event args.</param>
        void ActiverModePrevoyance(object sender, EventArgs e)
        {
            // Points the shared ListViewItems at the Prévoyance collection, so paging and the
            // itemAppearing index check act on the list being shown.
            this._viewModel.ListViewItems = this._viewModel.ListViewItemsPrevoyance;
            this._viewModel.ButtonSanteNotVisible = true;
            this._viewModel.ButtonSanteVisible = false;
            this._viewModel.ButtonPrevoyanceNotVisible = false;
            this._viewModel.ButtonPrevoyanceVisible = true;
        }

        void listViewRemboursement_ItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            // Requests the next page when the third-to-last row appears, so loading starts before
            // the user reaches the end. With 20 rows, that is the row at index 17. Lists of fewer
            // than three rows never trigger a request from here. This handler is attached only to
            // the Santé list, so the Prévoyance list does not page while scrolling.
            if (this._viewModel.ListViewItems.Count >= 3
                && e.Item == this._viewModel.ListViewItems[this._viewModel.ListViewItems.Count - 3])
                this._viewModel.GetRemboursements();
        }

        public void Click_Back(System.Object sender, System.EventArgs e)
        {
            this._viewModel.PreviousCommand.Execute(null);
        }
        public void Click_Detail(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            this._viewModel.RemboursementDisplayCommand.Execute(e.Item);
        }
        public void Click_Detail_Prevoyance(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            this._viewModel.RemboursementPrevoyanceDisplayCommand.Execute(e.Item);
        }
        public void Click_Telechargement(System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {

        }

        public void onTap_btRelevesMensuels(System.Object sender, System.EventArgs e)
        {
            this._viewModel.OnTapBtRelevesMensuels(sender, e);
        }

        public void onTap_btDecomptesPrevoyance(System.Object sender, System.EventArgs e)
        {
            this._viewModel.OnTapBtDecomptesPrevoyance(sender, e);
        }
    }
}
