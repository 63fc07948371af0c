using System;
using System.Linq;
using OBVETEC.Models;
using OBVETEC.Service;
using OBVETEC.Request;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration;

namespace OBVETEC.Pages
{
    [QueryProperty(nameof(GetActiverMode), "getActiverMode")]
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RemboursementPage : ContentPage
	{
        int _start = 0;

        public event EventHandler<string> SearchTextChanged;
        private string _remboursementsCourrier;
        private string _remboursementsOptique;
        /// <summary>
        /// Batch size for loading.
        /// </summary>
        private static int nbChargement = 25;


        public RemboursementPage()
		{
            // initialisation du component
			InitializeComponent();

            // The stored flag picks the opening tab: true opens the income-protection list, and a
            // missing key defaults to health care. Each tab handler writes the flag back, so the
            // last chosen tab is restored next time.
            bool pageType = Preferences.Get("TypeUserConnectedIsPrev", false);

            if (pageType)
            {
                OnOngletPrevoyanceSelected();
            }
            else
            {
                OnOngletRemboursementSelected();
            }
        }


        /// <summary>
        /// Notifie Xamarin que la donnée du contexte à changé.
        /// </summary>
        protected override async void OnBindingContextChanged()
        {
            var view = OBVETECViewModel.Instance;

            // The view model is fetched before the base call; when it is null the handler returns
            // without setting either ItemsSource, and both lists stay as they were.
            base.OnBindingContextChanged();

            // On vérifie que la vue n'est pas vide.
            if (view == null)
            {
                return;
            }
            // On s'assure que toutes les données sont chargées avant de les afficher.
            await view.LoadAsync();

            // on defenit la source de données de la liste de remboursements des prestations
            var listTypeSourceRemboursement = view.Remboursements.Where(_ => _.Prestation.CategorieRubriqueRemboursement != "Optique" && _.Prestation.CategorieRubriqueRemboursement != "Prévoyance").OrderByDescending(_ => _.Completion.DateCalculFormatDateTime).ToList(); ;

            // on la défénit comoe la source de données du listview
            listViewRemboursement.ItemsSource = listTypeSourceRemboursement;

            // on defenit la source de données de la liste de remboursement de prévoyance
            var listTypesSourceRemboursementPrevoyance = view.Remboursements.Where(_ => _.Prestation.CategorieRubriqueRemboursement == "Prévoyance").OrderByDescending(_ => _.Completion.DateCalculFormatDateTime).ToList(); ;

            // on la défénit comoe la source de données du listview précvoyance
            listViewRemboursementPrevoyance.ItemsSource = listTypesSourceRemboursementPrevoyance;
        }

        async void OnBindingContextChangedSante(object sender, System.EventArgs e)
        {
            // On récupère les données de la vue concerné.
            var view = OBVETECViewModel.Instance;

            if (view == null)
            {
                return;
            }
        }

        /// <summary>
        /// Setting this query property runs InitializeComponent again, so the XAML controls are
        /// built a second time whenever Shell passes "getActiverMode".
        /// </summary>
        public String GetActiverMode { set { InitializeComponent(); } }

        public bool EGBEnable { set; get; }
        public bool EPMEnable { set; get; }
        public bool EOPENable { set; get; }

        public bool CanLoadMoreJustificatif { get; set; }

        private void OnOngletRemboursementSelected()
        {
            MyRemboursementPage.Title = AppResources.TitlePageSoinPharmacie;
            listViewRemboursement.IsVisible = true;
            listViewRemboursementPrevoyance.IsVisible = false;
            // The flag is written on every tab change, including the one made from the
            // constructor, so it always matches the visible list.
            Preferences.Set("TypeUserConnectedIsPrev", false);
        }

        private void OnOngletPrevoyanceSelected()
        {
            MyRemboursementPage.Title = AppResources.TitlePagePrevoyanceToday;
            listViewRemboursement.IsVisible = false;
            listViewRemboursementPrevoyance.IsVisible = true;
            Preferences.Set("TypeUserConnectedIsPrev", true);
        }


        /// <summary>
        /// Fonction appelé lorsque l'utilisateur visualise le détail
        /// d'un remboursement.
        /// <param name="sender">Composant actuel.</param>
        /// <param name="e">Evenement associé.</param>
        /// </summary>
        private void ListViewCellClicked(object sender, ItemTappedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;

            // Taps on items that are not a Remboursement are ignored after the selection is
            // cleared.
            if (!(e.Item is Remboursement remboursement))
            {
                return;
            }

            // Only the general category "Santé" opens the detail as health care; any other value,
            // including an empty one, opens it as income protection.
            if(remboursement.Prestation.GrandeCategorieRemboursement == "Santé")
            {
                 // The push is started without awaiting it, so this tap handler returns before the
                 // detail page is shown.
                 _ = Navigation.PushAsync(new RemboursementDetailPage(remboursement, Enum.RemboursementType.Sante));
            }
            else
            {
                _ = Navigation.PushAsync(new RemboursementDetailPage(remboursement, Enum.RemboursementType.Prevoyance));
            }

        }

        private void OnClickOngletRemboursement(object sender, EventArgs e)
        {
            OnOngletRemboursementSelected();
        }

        private void OnClickOngletPrevoyance(object sender, EventArgs e)
        {
            OnOngletPrevoyanceSelected();
        }

        /// <summary>
        /// Back goes to "MonEspacePage" through Shell instead of popping the stack; returning true
        /// stops the default back handling.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            _ = Shell.Current.GoToAsync("MonEspacePage");
            return true;
        }

        /// <summary>
        /// Cellule d'un remboursement : montant, date de versement et chevron de détail.
        /// </summary>
        private DataTemplate CreateRemboursementItemTemplate()
        {
            return new DataTemplate(() =>
            {
                var cell = new ViewCell();
                // Every cell built from this template hooks this handler, which runs each time
                // that cell's binding context changes.
                cell.BindingContextChanged += OnBindingContextChangedSante;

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
                // The amount is shown as the formatted string followed by " €", so the value must
                // already carry the right decimals.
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
                // The chevron's visibility binds to a property on the page itself, not on the
                // reimbursement, so it is the same for every row.
                detailImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("Remboursements_Detail_Prestation", source: MyRemboursementPage));
                Grid.SetRow(detailImage, 0);
                // The grid declares only two columns (0 and 1); column 2 is past the last declared
                // one.
                Grid.SetColumn(detailImage, 2);
                grid.Children.Add(detailImage);

                cell.View = grid;
                return cell;
            });
        }
    }
}
