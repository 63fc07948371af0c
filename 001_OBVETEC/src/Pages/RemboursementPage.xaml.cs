using OBVETEC.Entites.Decompte;
using OBVETEC.Entites.Exceptions;
using OBVETEC.Entites.Sinistre;
using OBVETEC.Services;
using OBVETEC.Tools;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    [QueryProperty( "GetActiverMode", "getActiverMode" )]
    public partial class RemboursementPage : ContentPage
    {
        public string GetActiverModeSante
        {
            set
            {
                // Values other than "sante" or "prevoyance" change nothing.
                if( value.Equals( "sante" ) )
                    ActiverModeSante( null, null );
                else if( value.Equals( "prevoyance" ) )
                    ActiverModePrevoyance( null, null );
            }
        }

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
        public System.Collections.ObjectModel.ObservableCollection<DecompteSante> ListViewItems { get; set; }
        public bool ListViewEmpty
        {
            get
            {
                return ListViewItems.Count == 0;
            }
        }

        public bool IsRemboursementSanteIndisponible
        {
            get
            {
                return IncidentHelper.Remboursement_Sante;
            }
        }

        public bool IsRemboursementPrevoyanceIndisponible
        {
            get
            {
                return IncidentHelper.Remboursement_Prevoyance;
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<Decaissement> ListViewItemsPrevoyance { get; set; }
        public bool ListViewEmptyPrevoyance
        {
            get
            {
                return ListViewItemsPrevoyance.Count == 0;
            }
        }

        int lastElementNumber;


        public RemboursementPage()
        {
            BindingContext = this;
            Title = "";
            ListViewItems = new System.Collections.ObjectModel.ObservableCollection<DecompteSante>();
            ListViewItemsPrevoyance = new System.Collections.ObjectModel.ObservableCollection<Decaissement>();

            // The starting mode follows the filter permissions, and health wins when both are
            // granted. With neither, both modes stay off.
            if( Remboursements_Filtre_Nature_Sante )
                ModeSante = true;
            else if( Remboursements_Filtre_Nature_Prevoyance )
                ModePrevoyance = true;

            InitializeComponent();

            NavigationPage.SetHasNavigationBar( this, false );
            // Back from this page opens the flyout menu instead of popping the page.
            Shell.SetBackButtonBehavior( this, new BackButtonBehavior { Command = new Command( () => { Shell.Current.FlyoutIsPresented = true; } ) } );
        }

        public int ColSpanButtons
        {
            get
            {
                // With both filters allowed, each toggle button takes one column. Otherwise the
                // single button spans two.
                if( Remboursements_Filtre_Nature_Sante && Remboursements_Filtre_Nature_Prevoyance )
                    return 1;

                return 2;
            }
        }

        public int ColNumberPrevoyance
        {
            get
            {
                // The provident button moves to the second column only when the health button
                // occupies the first.
                if( Remboursements_Filtre_Nature_Sante )
                    return 1;

                return 0;
            }
        }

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
        /// This stays true while fewer items are loaded than the member's total count, and the next
        /// page is fetched only then.
        /// </summary>
        public bool hasNotLoadedLast { get { return ListViewItems.Count != UserHelper.NbRemboursements; } }

        protected override void OnSizeAllocated( double width, double height )
        {
            base.OnSizeAllocated( width, height );

            // The button padding is applied on Android only; other platforms return right after
            // the base sizing.
            if( Device.RuntimePlatform != "Android" )
                return;

            // A width of -1 means the view has not been measured yet, so padding waits for a later
            // size pass.
            if( GridTmp != null && GridTmp.IsVisible && buttonTmp.Width != -1 && GridTmp.Width != -1 )
            {
                // Widths are read and text changed on the main thread, where layout happens.
                Device.BeginInvokeOnMainThread( () =>
                {
                    double lastWidth = -1;
                    // Each pass pads the label with one space on each side and forces a layout,
                    // until the button is as wide as its grid. The lastWidth check ends the loop
                    // once padding no longer changes the measured width, so a button that cannot
                    // grow further does not loop forever.
                    while( buttonTmp.Width < GridTmp.Width && ( lastWidth == -1 || lastWidth != buttonTmp.Width ) )
                    {
                        lastWidth = buttonTmp.Width;
                        buttonTmp.Text = " " + buttonTmp.Text + " ";
                        GridTmp.ForceLayout();
                    }
                } );
            }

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

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Without a logged person the page cannot load data, so the session is closed.
            if( UserHelper.loggedPersonne == null )
            {
                UserHelper.LogOut();
                return;
            }

            IsBusy = true;

            // On relance un chargement propre lors d'un OnAppearing
            ListViewItems.Clear();

            loadData();

            IsBusy = false;
        }


        private async void loadData()
        {
            try
            {
                IDecompteRestService service = DependencyService.Get<IDecompteRestService>();

                // This asks for the next window after what is already shown. With 40 items loaded
                // and a page size of 20, it requests 40 to 60.
                int last = lastElementNumber + nbChargement;

                var response = await service.RefreshDataDecomptesAsync( lastElementNumber, last );
                foreach( DecompteSante dec in response )
                {
                    ListViewItems.Add( dec );
                }

                // The offset moves by the number actually returned, not by the page size, so a
                // short page does not skip items.
                lastElementNumber += response.Count;

                OnPropertyChanged( nameof( hasNotLoadedLast ) );
                OnPropertyChanged( nameof( ListViewEmpty ) );
                OnPropertyChanged( nameof( ListViewItems ) );

            }
            catch( TimeoutApplicationException )
            {
                UserHelper.LogOut();
                return;
            }
            catch( Exception exc )
            {
                await DisplayAlert( AppResources.ErrorTitreMessageErreur, exc.Message, AppResources.OK );
            }
        }

        private async void loadDataPrevoyance()
        {
            try
            {
                ISinistreRestService service = DependencyService.Get<ISinistreRestService>();

                // The provident list is cleared and fully reloaded each time that mode is
                // activated. It has no paging.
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
                UserHelper.LogOut();
                return;
            }
            catch( Exception exc )
            {
                await DisplayAlert( AppResources.ErrorTitreMessageErreur, exc.Message, AppResources.OK );
            }
        }

        public async void Click_Detail( object sender, EventArgs e )
        {
            // Rows open a detail only when the detail permission is granted.
            if( !Remboursements_Detail_Prestation ) return;

            AnalyticsHelper.trackEvent( "melrono-mes-remboursements", "clic", "melrono-lien-ligne-remboursements | ecran-mes-remboursements" );

            var list = ( sender as ListView );
            var getEntry = list.SelectedItem as DecompteSante;

            // The detail page gets the row's position in ListViewItems, not an identifier, so it
            // depends on this list's order. IndexOf gives -1 for an entry that is not in the list.
            await Shell.Current.GoToAsync( $"remboursement_detail?getNumeroLigneRemboursement={ListViewItems.IndexOf( getEntry )}" );
        }

        public async void Click_Detail_Prevoyance( object sender, EventArgs e )
        {
            AnalyticsHelper.trackEvent( "melrono-mes-remboursements", "clic", "melrono-lien-ligne-remboursements | ecran-mes-remboursements" );

            var list = ( sender as ListView );
            var getEntry = list.SelectedItem as Decaissement;

            // Provident rows pass their own idDecaissement rather than a position.
            await Shell.Current.GoToAsync( $"remboursement_prevoyance_detail?idDecaissement={getEntry.idDecaissement}" );
        }

        void listViewRemboursement_ItemAppearing( System.Object sender, ItemVisibilityEventArgs e )
        {
            var items = ListViewItems;

            // Reaching the last row loads the next page.
            if( items != null && hasNotLoadedLast && e.Item == items[items.Count - 1] )
            {
                // On charge la suite
                IsBusy = true;
                loadData();
                IsBusy = false;
            }
        }

        public async void Click_Back( object sender, EventArgs e )
        {
            await Shell.Current.GoToAsync( $"//accueil" );
        }

        public async void onTap_btRelevesMensuels( object sender, EventArgs e )
        {
            AnalyticsHelper.trackEvent( "melrono-mes-remboursements", "clic", "melrono-bouton-mes-releves-mensuels | ecran-mes-remboursements" );

            await Shell.Current.GoToAsync( $"remboursement_releves_mensuels" );
        }

        public async void onTap_btDecomptesPrevoyance( object sender, EventArgs e )
        {
            AnalyticsHelper.trackEvent( "melrono-mes-remboursements", "clic", "melrono-bouton-mes-decomptes-prevoyance | ecran-mes-decomptes" );

            await Shell.Current.GoToAsync( $"documents?getTypeDocuments=prevoyances" );
        }

        public void ActiverModeSante( object sender, EventArgs e )
        {
            ModeSante = true;
            ModePrevoyance = false;
        }

        public void ActiverModePrevoyance( object sender, EventArgs e )
        {
            ModePrevoyance = true;
            ModeSante = false;
            // Provident data loads on demand, only when its mode is chosen.
            loadDataPrevoyance();
        }

        void OnBindingContextChangedSante( object sender, EventArgs e )
        {
            base.OnBindingContextChanged();
            if( BindingContext == null ) return;

            var cell = (ViewCell)sender;
            if( cell.BindingContext is DecompteSante entry )
            {
                // Rows alternate between two greys by their index in the list, with even rows
                // darker.
                string _colorCode = ( ListViewItems.IndexOf( entry ) % 2 == 0 ? "#E3E3E3" : "#EEEEEE" );
                cell.View.BackgroundColor = Color.FromHex( _colorCode );
            }
        }

        void OnBindingContextChangedPrevoyance( object sender, EventArgs e )
        {
            base.OnBindingContextChanged();
            if( BindingContext == null ) return;

            var cell = (ViewCell)sender;
            if( cell.BindingContext is Decaissement entry )
            {
                // The same alternation is applied to provident rows.
                string _colorCode = ( ListViewItemsPrevoyance.IndexOf( entry ) % 2 == 0 ? "#E3E3E3" : "#EEEEEE" );
                cell.View.BackgroundColor = Color.FromHex( _colorCode );
            }
        }

        /// <summary>
        /// The page size is read once and shared by all instances of the page.
        /// </summary>
        static int nbChargement = PageHelper.NumberElementPerPage;

        protected override bool OnBackButtonPressed()
        {
            // Returning true consumes the hardware back press after starting navigation home.
            Shell.Current.GoToAsync( $"//accueil" );

            return true;
        }
    }
}
