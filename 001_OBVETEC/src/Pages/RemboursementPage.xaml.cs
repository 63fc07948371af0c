/*
 * Shows a member's reimbursements in two modes, Santé and Prévoyance, on one page whose layout is
 * built in code and bound to the page itself. The constructor makes the page its own binding
 * context, creates both collections, picks the starting mode from the permission flags and then
 * builds the views; a Shell query parameter can switch the mode later. Santé statements are
 * fetched in windows of nbChargement items: each appearance clears the list and loads the first
 * window, and the appearance of the last loaded row loads the next while hasNotLoadedLast holds.
 * Prévoyance payments are fetched whole each time that mode is activated. Tapping a row navigates
 * to a detail route, and two nested template classes build the list cells and call back into the
 * page to stripe rows.
 */
using OBVETEC.Entites.Decompte;
using OBVETEC.Entites.Exceptions;
using OBVETEC.Entites.Sinistre;
using OBVETEC.Services;
using OBVETEC.Tools;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Linq;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using OBVETEC.Converters;
using Xamarin.Essentials;

namespace OBVETEC.Pages
{
    [QueryProperty( "GetActiverMode", "getActiverMode" )]
    public partial class RemboursementPage : ContentPage
    {
        /// <summary>
        /// Setter-only target of the QueryProperty attribute: when Shell navigates here with
        /// getActiverMode in the query, the value selects the mode as if its button had been
        /// tapped, with null sender and arguments.
        /// </summary>
        public string GetActiverMode
        {
            set
            {
                // Values other than "sante" or "prevoyance", null included, change nothing.
                if( "sante".Equals( value ) )
                    ActiverModeSante( null, null );
                else if( "prevoyance".Equals( value ) )
                    ActiverModePrevoyance( null, null );
            }
        }

        /// <summary>
        /// Backing flag for the Santé section and both Santé buttons; the setter raises the change
        /// on every assignment, even when the value is unchanged.
        /// </summary>
        bool _modeSante;
        public bool ModeSante
        {
            get => _modeSante;
            set
            {
                _modeSante = value;
                OnPropertyChanged( nameof( ModeSante ) );
            }
        }

        /// <summary>
        /// Mirror of ModeSante for the Prévoyance section; ActiverModeSante and
        /// ActiverModePrevoyance keep the two flags opposite, but the constructor leaves both false
        /// when neither filter permission is granted.
        /// </summary>
        bool _modePrevoyance;
        public bool ModePrevoyance
        {
            get => _modePrevoyance;
            set
            {
                _modePrevoyance = value;
                OnPropertyChanged( nameof( ModePrevoyance ) );
            }
        }
        /// <summary>
        /// Santé statements loaded so far, window after window, in the order the service returns
        /// them; positions in this list are what Click_Detail sends to the detail page and what the
        /// row striping uses.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<DecompteSante> ListViewItems { get; set; }
        /// <summary>
        /// Computed from the collection, so adding items does not notify its bindings; loadData
        /// raises the change by hand after each window. When true, the empty message shows and the
        /// list stack is hidden through the inverter.
        /// </summary>
        public bool ListViewEmpty
        {
            get
            {
                return ListViewItems.Count == 0;
            }
        }

        /// <summary>
        /// Bound to the IndisponibiliteView of the Santé section; the value is IncidentHelper's
        /// static flag at the moment the binding reads it.
        /// </summary>
        public bool IsRemboursementSanteIndisponible
        {
            get
            {
                return IncidentHelper.Remboursement_Sante;
            }
        }

        /// <summary>
        /// Same as the Santé flag, for the Prévoyance section's IndisponibiliteView.
        /// </summary>
        public bool IsRemboursementPrevoyanceIndisponible
        {
            get
            {
                return IncidentHelper.Remboursement_Prevoyance;
            }
        }

        /// <summary>
        /// Prévoyance payments; this list is not paged, loadDataPrevoyance clears it and refills it
        /// with the full response.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<Decaissement> ListViewItemsPrevoyance { get; set; }
        public bool ListViewEmptyPrevoyance
        {
            get
            {
                return ListViewItemsPrevoyance.Count == 0;
            }
        }

        /// <summary>
        /// Number of Santé statements already fetched, used as the start of the next window;
        /// OnAppearing resets it to 0 together with clearing ListViewItems so the two stay in step.
        /// </summary>
        int lastElementNumber;

        // Set while a page of statements is being fetched, so the last row appearing again does
        // not fetch the same window twice.
        bool chargementEnCours;


        /// <summary>
        /// The collections are created before the mode is chosen because ActiverModePrevoyance
        /// starts loadDataPrevoyance, which clears ListViewItemsPrevoyance before its first await.
        /// When the Santé filter is granted it wins even if Prévoyance is granted too; ModeSante is
        /// set directly, so nothing is loaded here and the Santé list is left to OnAppearing.
        /// </summary>
        public RemboursementPage()
        {
            // Every binding set up in InitializeComponent names a page property, so the page must
            // be its own binding context.
            BindingContext = this;
            Title = "";
            ListViewItems = new System.Collections.ObjectModel.ObservableCollection<DecompteSante>();
            ListViewItemsPrevoyance = new System.Collections.ObjectModel.ObservableCollection<Decaissement>();

            if( Remboursements_Filtre_Nature_Sante )
                ModeSante = true;
            else if( Remboursements_Filtre_Nature_Prevoyance )
                ActiverModePrevoyance( null, null );

            // InitializeComponent also assigns GridTmp and buttonTmp; OnSizeAllocated checks
            // GridTmp for null in case a size allocation comes before they exist.
            InitializeComponent();

            NavigationPage.SetHasNavigationBar( this, false );
            // The Shell back button opens the flyout menu instead of going back; the hardware back
            // button is handled separately in OnBackButtonPressed.
            Shell.SetBackButtonBehavior( this, new BackButtonBehavior { Command = new Command( () => { Shell.Current.FlyoutIsPresented = true; } ) } );
        }

        /// <summary>
        /// Returns 1 only when both filter permissions are granted; with one or none it returns 2.
        /// </summary>
        public int ColSpanButtons
        {
            get
            {
                if( Remboursements_Filtre_Nature_Sante && Remboursements_Filtre_Nature_Prevoyance )
                    return 1;

                return 2;
            }
        }

        /// <summary>
        /// Returns 1 when the Santé filter permission is granted and 0 otherwise; the Prévoyance
        /// permission plays no part.
        /// </summary>
        public int ColNumberPrevoyance
        {
            get
            {
                if( Remboursements_Filtre_Nature_Sante )
                    return 1;

                return 0;
            }
        }

        /// <summary>
        /// The permission getters read PermissionHelper each time a binding evaluates them and
        /// raise no change notification of their own.
        /// </summary>
        public bool Remboursements_Detail_Prestation
        {
            get
            {
                return PermissionHelper.Remboursements_Detail_Prestation;
            }
        }

        public bool Remboursements_Telecharger_Releve_Mensuel
        {
            get
            {
                return PermissionHelper.Remboursements_Telecharger_Releve_Mensuel;
            }
        }

        public bool Remboursements_Telecharger_Decompte_Prevoyance
        {
            get
            {
                return PermissionHelper.Remboursements_Telecharger_Decompte_Prevoyance;
            }
        }

        public bool Remboursements_Filtre_Nature_Sante
        {
            get
            {
                return PermissionHelper.Remboursements_Filtre_Nature_Sante;
            }
        }

        public bool Remboursements_Filtre_Nature_Prevoyance
        {
            get
            {
                return PermissionHelper.Remboursements_Filtre_Nature_Prevoyance;
            }
        }
        /// <summary>
        /// True while the loaded count differs from UserHelper.NbRemboursements: with 20 of 45
        /// loaded it is true, so the scroll hint shows and the last row's appearance fetches the
        /// next window; at 45 of 45 both stop. loadData raises its change after each window.
        /// </summary>
        public bool hasNotLoadedLast { get { return ListViewItems.Count != UserHelper.NbRemboursements; } }

        /// <summary>
        /// On Android only, widens the two download buttons to their grids by padding their text
        /// with spaces; other platforms return right after the base call.
        /// </summary>
        protected override void OnSizeAllocated( double width, double height )
        {
            base.OnSizeAllocated( width, height );

            if( Device.RuntimePlatform != Device.Android )
                return;

            // A Width of -1 means the view has not been laid out yet, so padding waits for a later
            // allocation in which both widths are known.
            if( GridTmp != null && GridTmp.IsVisible && buttonTmp.Width != -1 && GridTmp.Width != -1 )
            {
                // Queued on the main thread because it changes button text and forces a layout.
                Device.BeginInvokeOnMainThread( () =>
                {
                    double lastWidth = -1;
                    // Each pass adds one space on each side and forces a new layout until the
                    // button is at least as wide as its grid. lastWidth ends the loop when a pass
                    // leaves the width unchanged: with a 200-wide button in a 300-wide grid, if
                    // the width is still 200 after padding, the second test fails and the loop
                    // stops instead of spinning.
                    while( buttonTmp.Width < GridTmp.Width && ( lastWidth == -1 || lastWidth != buttonTmp.Width ) )
                    {
                        lastWidth = buttonTmp.Width;
                        buttonTmp.Text = " " + buttonTmp.Text + " ";
                        GridTmp.ForceLayout();
                    }
                } );
            }

            // Same procedure for the Prévoyance download button and its grid.
            if( GridTmpPrev != null && GridTmpPrev.IsVisible && buttonTmpPrev.Width != -1 && GridTmpPrev.Width != -1 )
            {
                Device.BeginInvokeOnMainThread( () =>
                {
                    double lastWidth = -1;
                    while( buttonTmpPrev.Width < GridTmpPrev.Width && ( lastWidth == -1 || lastWidth != buttonTmpPrev.Width ) )
                    {
                        lastWidth = buttonTmpPrev.Width;
                        buttonTmpPrev.Text = " " + buttonTmpPrev.Text + " ";
                        GridTmpPrev.ForceLayout();
                    }
                } );
            }
        }

        /// <summary>
        /// Without a logged person the page logs out and loads nothing.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            if( UserHelper.loggedPersonne == null )
            {
                UserHelper.LogOut();
                return;
            }

            IsBusy = true;

            // On relance un chargement propre lors d'un OnAppearing
            ListViewItems.Clear();
            lastElementNumber = 0;

            // The first window starts at element 0; loadData is async void, so OnAppearing returns
            // before the items arrive.
            loadData();

            IsBusy = false;
        }


        /// <summary>
        /// Fetches the next window of Santé statements and appends it. With nbChargement at 20 and
        /// 40 statements loaded, it passes bounds 40 and 60 to the service and adds whatever comes
        /// back; if 15 arrive, lastElementNumber becomes 55, so the next window starts at 55 rather
        /// than 60.
        /// </summary>
        private async void loadData()
        {
            if( chargementEnCours )
                return;
            chargementEnCours = true;
            try
            {
                IDecompteRestService service = DependencyService.Get<IDecompteRestService>();

                int last = lastElementNumber + nbChargement;

                var response = await service.RefreshDataDecomptesAsync( lastElementNumber, last );
                foreach( DecompteSante dec in response )
                {
                    ListViewItems.Add( dec );
                }

                lastElementNumber += response.Count;

                OnPropertyChanged( nameof( hasNotLoadedLast ) );
                OnPropertyChanged( nameof( ListViewEmpty ) );
                OnPropertyChanged( nameof( ListViewItems ) );

            }
            catch( TimeoutApplicationException )
            {
                // A timeout ends the session: the user is logged out and no alert is shown.
                UserHelper.LogOut();
                return;
            }
            catch( Exception exc )
            {
                // Any other failure is shown with its message; the items already listed stay and
                // lastElementNumber is untouched, so the next call asks for the same window again.
                await DisplayAlert( AppResources.ErrorTitreMessageErreur, exc.Message, AppResources.OK );
            }
            finally
            {
                // Cleared on success and on every failure path, so a failed fetch does not block
                // later ones.
                chargementEnCours = false;
            }
        }

        /// <summary>
        /// Replaces the Prévoyance list with every payment the service returns for
        /// UserHelper.NumAdherent. The list is cleared before the request, so it is empty while
        /// waiting and stays empty after a failure.
        /// </summary>
        private async void loadDataPrevoyance()
        {
            try
            {
                ISinistreRestService service = DependencyService.Get<ISinistreRestService>();

                ListViewItemsPrevoyance.Clear();

                var response = await service.GetDecaissementsAsync( UserHelper.NumAdherent );
                foreach( Decaissement dec in response )
                {
                    ListViewItemsPrevoyance.Add( dec );
                }

                OnPropertyChanged( nameof( ListViewEmptyPrevoyance ) );
                OnPropertyChanged( nameof( ListViewItemsPrevoyance ) );
            }
            catch( TimeoutApplicationException )
            {
                // Timeout logs out without an alert, as in loadData.
                UserHelper.LogOut();
                return;
            }
            catch( Exception exc )
            {
                await DisplayAlert( AppResources.ErrorTitreMessageErreur, exc.Message, AppResources.OK );
            }
        }

        /// <summary>
        /// Without the detail permission the tap does nothing, not even the analytics event. The
        /// detail route receives the tapped item's position in ListViewItems rather than an
        /// identifier: the third row sends 2.
        /// </summary>
        public async void Click_Detail( object sender, EventArgs e )
        {
            if( !Remboursements_Detail_Prestation ) return;

            AnalyticsHelper.trackEvent( "melrono-mes-remboursements", "clic", "melrono-lien-ligne-remboursements | ecran-mes-remboursements" );

            var list = ( sender as ListView );
            var getEntry = list.SelectedItem as DecompteSante;

            await Shell.Current.GoToAsync( $"remboursement_detail?getNumeroLigneRemboursement={ListViewItems.IndexOf( getEntry )}" );
        }

        /// <summary>
        /// It has no permission check and passes the payment's idDecaissement rather than a
        /// position.
        /// </summary>
        public async void Click_Detail_Prevoyance( object sender, EventArgs e )
        {
            AnalyticsHelper.trackEvent( "melrono-mes-remboursements", "clic", "melrono-lien-ligne-remboursements | ecran-mes-remboursements" );

            var list = ( sender as ListView );
            var getEntry = list.SelectedItem as Decaissement;

            await Shell.Current.GoToAsync( $"remboursement_prevoyance_detail?idDecaissement={getEntry.idDecaissement}" );
        }

        /// <summary>
        /// Fires for each row shown; only the last loaded row triggers a fetch, and only while
        /// hasNotLoadedLast holds. With 20 rows loaded of 45, row 19 appearing loads the next
        /// window.
        /// </summary>
        void listViewRemboursement_ItemAppearing( System.Object sender, ItemVisibilityEventArgs e )
        {
            var items = ListViewItems;

            if( items != null && hasNotLoadedLast && e.Item == items[items.Count - 1] )
            {
                // On charge la suite
                IsBusy = true;
                loadData();
                IsBusy = false;
            }
        }

        /// <summary>
        /// Header back area tap: absolute route to the home page, replacing the navigation stack.
        /// </summary>
        public async void Click_Back( object sender, EventArgs e )
        {
            await Shell.Current.GoToAsync( "//accueil" );
        }

        /// <summary>
        /// Each download button records an analytics event before navigating; its visibility comes
        /// from the Remboursements_Telecharger permission bound in CreateDownloadGrid.
        /// </summary>
        public async void onTap_btRelevesMensuels( object sender, EventArgs e )
        {
            AnalyticsHelper.trackEvent( "melrono-mes-remboursements", "clic", "melrono-bouton-mes-releves-mensuels | ecran-mes-remboursements" );

            await Shell.Current.GoToAsync( "remboursement_releves_mensuels" );
        }

        /// <summary>
        /// Opens the documents page with getTypeDocuments=prevoyances in the query.
        /// </summary>
        public async void onTap_btDecomptesPrevoyance( object sender, EventArgs e )
        {
            AnalyticsHelper.trackEvent( "melrono-mes-remboursements", "clic", "melrono-bouton-mes-decomptes-prevoyance | ecran-mes-decomptes" );

            await Shell.Current.GoToAsync( "documents?getTypeDocuments=prevoyances" );
        }

        /// <summary>
        /// Only switches the flags; the Santé list is not reloaded here and keeps what OnAppearing
        /// and scrolling loaded.
        /// </summary>
        public void ActiverModeSante( object sender, EventArgs e )
        {
            ModeSante = true;
            ModePrevoyance = false;
        }

        /// <summary>
        /// The flags are set first so the Prévoyance section shows at once while the list refills
        /// asynchronously; every activation, whether by button, query parameter or constructor,
        /// refetches the whole list.
        /// </summary>
        public void ActiverModePrevoyance( object sender, EventArgs e )
        {
            ModePrevoyance = true;
            ModeSante = false;
            loadDataPrevoyance();
        }

        /// <summary>
        /// Stripes Santé rows by their position in ListViewItems: indexes 0 and 2 get the first
        /// color, 1 and 3 the second. Because cells are recycled, this runs each time a cell
        /// receives a new item, so a reused cell takes the color of its new position. An item not
        /// found gives -1, and -1 % 2 is -1, so it gets the second color.
        /// </summary>
        void OnBindingContextChangedSante( object sender, EventArgs e )
        {
            base.OnBindingContextChanged();
            if( BindingContext == null ) return;

            var cell = (ViewCell)sender;
            if( cell.BindingContext is DecompteSante entry )
            {
                string _colorCode = ( ListViewItems.IndexOf( entry ) % 2 == 0 ? "#E3E3E3" : "#EEEEEE" );
                cell.View.BackgroundColor = Color.FromHex( _colorCode );
            }
        }

        /// <summary>
        /// Same striping for Prévoyance rows, by position in ListViewItemsPrevoyance.
        /// </summary>
        void OnBindingContextChangedPrevoyance( object sender, EventArgs e )
        {
            base.OnBindingContextChanged();
            if( BindingContext == null ) return;

            var cell = (ViewCell)sender;
            if( cell.BindingContext is Decaissement entry )
            {
                string _colorCode = ( ListViewItemsPrevoyance.IndexOf( entry ) % 2 == 0 ? "#E3E3E3" : "#EEEEEE" );
                cell.View.BackgroundColor = Color.FromHex( _colorCode );
            }
        }

        /// <summary>
        /// Read once when the type is initialized, so later changes to
        /// PageHelper.NumberElementPerPage do not change the window size.
        /// </summary>
        static int nbChargement = PageHelper.NumberElementPerPage;

        /// <summary>
        /// Returning true consumes the hardware back press; the navigation to the home route is
        /// started but not awaited.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            Shell.Current.GoToAsync( "//accueil" );

            return true;
        }



        RemboursementPage MyRemboursementPage;
        ListView listViewRemboursement;
        /// <summary>
        /// GridTmp and buttonTmp, and their Prev counterparts, are filled by CreateDownloadGrid
        /// during InitializeComponent and widened by OnSizeAllocated.
        /// </summary>
        Grid GridTmp;
        Button buttonTmp;
        ListView listViewRemboursementPrevoyance;
        Grid GridTmpPrev;
        Button buttonTmpPrev;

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
            var separatorColor = (Color)Application.Current.Resources["VioletOBVETEC"];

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

        /// <summary>
        /// Each mode gets two buttons in the same column: the active one, bold and visible while
        /// the mode flag is true, and the inactive one, visible through the inverter while it is
        /// false and the only one given a click handler. With ModeSante true, the bold Santé button
        /// and the clickable Prévoyance button are shown.
        /// </summary>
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
            if (active)
            {
                button.SetBinding(VisualElement.IsVisibleProperty, modePath);
                button.FontAttributes = FontAttributes.Bold;
            }
            else
            {
                button.Clicked += clicked;
                button.SetBinding(VisualElement.IsVisibleProperty, new Binding(modePath, converter: (IValueConverter)FindResource("inverter")));
            }
            return button;
        }

        /// <summary>
        /// Shared by both sections with the same text; only the bound flag differs.
        /// </summary>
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

        /// <summary>
        /// Chevron, hint text and chevron in three columns; the whole view is shown while
        /// hasNotLoadedLast is true, in both sections.
        /// </summary>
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
            view.SetBinding(VisualElement.IsVisibleProperty, "hasNotLoadedLast");
            return view;
        }

        /// <summary>
        /// The button is handed back through out so the page can keep it for OnSizeAllocated; the
        /// grid's visibility is bound to the permission property named by visiblePath.
        /// </summary>
        Grid CreateDownloadGrid(string visiblePath, string automationId, string textKey, EventHandler clicked, out Button button)
        {
            var grid = new Grid
            {
                Margin = new Thickness(10),
                RowDefinitions = { new RowDefinition { Height = GridLength.Auto } },
                ColumnDefinitions = { new ColumnDefinition { Width = GridLength.Star } }
            };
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

        /// <summary>
        /// Looks in the page's own dictionary first, where the inverter lives, then falls back to
        /// the application resources, which hold the colors and styles.
        /// </summary>
        object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out object value))
                return value;
            return Application.Current.Resources[key];
        }

        /// <summary>
        /// Goes through TranslateExtension with no service provider to get the text for a resource
        /// key outside XAML.
        /// </summary>
        static string Translate(string key)
        {
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }


        /// <summary>
        /// Cellule d'un remboursement : montant, date de versement et chevron de détail.
        /// </summary>
        class RemboursementSanteTemplate
        {
            /// <summary>
            /// The page, used for the row-striping handler and as the source of the chevron's
            /// permission binding.
            /// </summary>
            public RemboursementPage root;
            public object[] parentValues;

            /// <summary>
            /// Called by the DataTemplate each time the list needs a new cell; with RecycleElement
            /// caching, cells are reused and only their binding context changes, which is why
            /// striping is hooked to BindingContextChanged rather than computed here.
            /// </summary>
            public object LoadDataTemplate()
            {
                var cell = new ViewCell();
                cell.BindingContextChanged += root.OnBindingContextChangedSante;

                var grid = new Grid();
                grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

                var violet = (Color)Application.Current.Resources["VioletOBVETEC"];

                var montantLabel = new Label
                {
                    FontAttributes = FontAttributes.Bold,
                    FontSize = 18,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.End,
                    TextColor = violet,
                    Margin = new Thickness(0, 0, 15, 0)
                };
                // Bound against the DecompteSante in the cell's binding context; the format
                // appends the euro sign, so a value of 12,50 shows as 12,50 €.
                montantLabel.SetBinding(Label.TextProperty, "MontantTotalRemboursementRCFormat", stringFormat: "{0} €");
                Grid.SetRow(montantLabel, 0);
                Grid.SetColumn(montantLabel, 0);
                grid.Children.Add(montantLabel);

                var dateLabel = new Label
                {
                    FontAttributes = FontAttributes.Italic,
                    FontSize = 12,
                    VerticalTextAlignment = TextAlignment.Center,
                    HorizontalTextAlignment = TextAlignment.Center,
                    TextColor = violet
                };
                dateLabel.SetBinding(Label.TextProperty, "DateDecompteFormat", stringFormat: "versé le {0}");
                Grid.SetRow(dateLabel, 0);
                Grid.SetColumn(dateLabel, 1);
                grid.Children.Add(dateLabel);

                var detailImage = new Image
                {
                    AutomationId = "imgDetail",
                    Source = ImageSource.FromFile("chevron.png"),
                    Margin = new Thickness(0, 8, 15, 8),
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center
                };
                // The cell's binding context is the row item, so the permission binding names root
                // explicitly as its source.
                detailImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("Remboursements_Detail_Prestation", source: root));
                Grid.SetRow(detailImage, 0);
                Grid.SetColumn(detailImage, 2);
                grid.Children.Add(detailImage);

                cell.View = grid;
                return cell;
            }
        }

        /// <summary>
        /// Cellule d'un versement de prévoyance : montant, date de versement et chevron de détail.
        /// </summary>
        class RemboursementPrevoyanceTemplate
        {
            public RemboursementPage root;
            public object[] parentValues;

            /// <summary>
            /// Same cell layout as the Santé template, bound to the Decaissement properties and
            /// with the chevron gated by the same permission.
            /// </summary>
            public object LoadDataTemplate()
            {
                // Grille d'affichage des "informations principales" 
                var gridInfo = new Grid();
                #region Création des lignes et colonnes
                // Colonnes
                gridInfo.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                gridInfo.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                // Lignes
                gridInfo.RowDefinitions.Add(new RowDefinition { Height = 40 });
                #endregion
                #region Définition des labels et value
                // Remboursement
                var montantLabel = new Label
                {
                    FontSize = 18,
                    FontAttributes = FontAttributes.Bold,
                    HorizontalTextAlignment = TextAlignment.End,
                    VerticalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(0, 0, 15, 0),
                    TextColor = (Xamarin.Forms.Color)App.Current.Resources["VioletOBVETEC"]
                };
                montantLabel.SetBinding(Label.TextProperty, new Binding("MontantDecaissementFormat", stringFormat: "{0} €"));
                var dateLabel = new Label
                {
                    FontSize = 12,
                    FontAttributes = FontAttributes.Italic,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    TextColor = (Color)App.Current.Resources["VioletOBVETEC"]
                };
                dateLabel.SetBinding(Label.TextProperty, new Binding("DateDecaissementFormat", stringFormat: "versé le {0}"));
                var detailImage = new Image
                {
                    AutomationId = "imgDetail",
                    Source = "chevron.png",
                    Margin = new Thickness(0, 8, 15, 8),
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center
                };
                detailImage.SetBinding(Image.IsVisibleProperty, new Binding("Remboursements_Detail_Prestation", source: root));
                #endregion

                // Implementation du 'gridInfo'
                gridInfo.Children.Add(montantLabel, 0, 0);
                gridInfo.Children.Add(dateLabel, 1, 0);
                gridInfo.Children.Add(detailImage, 2, 0);

                // Création de la vue de notre 'ViewCell'
                var viewCell = new ViewCell { View = gridInfo };
                // Attached before the cell is returned, so the first item the list assigns already
                // triggers striping.
                viewCell.BindingContextChanged += root.OnBindingContextChangedPrevoyance;
                return viewCell;
            }
        }
    }
}
