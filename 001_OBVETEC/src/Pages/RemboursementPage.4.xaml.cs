using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    [QueryProperty("GetActiverMode", "getActiverMode")]
	public partial class RemboursementPage : ContentPage
	{
		/// <summary>
		/// Shell navigation fills the GetActiverMode property from the "getActiverMode" query
		/// parameter, as declared by the QueryProperty attribute.
		/// </summary>
		public RemboursementPage()
		{
			InitializeComponent();
            // The factory runs once for each cell the list creates, so every row gets its own
            // grid, labels and image.
            lstv_Prevoyance_Remboursement.ItemTemplate = new DataTemplate(() =>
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
                // The bound value is shown as is, with the euro sign appended, e.g. "12,50"
                // becomes "12,50 €".
                montantLabel.SetBinding(Label.TextProperty, new Binding("MontantDecaissementFormat", stringFormat: "{0} €"));
                var dateLabel = new Label
                {
                    FontSize = 12,
                    FontAttributes = FontAttributes.Italic,
                    HorizontalTextAlignment = TextAlignment.Center,
                    VerticalTextAlignment = TextAlignment.Center,
                    TextColor = (Color)App.Current.Resources["VioletOBVETEC"]
                };
                // A date value of "03/05" is shown as "versé le 03/05".
                dateLabel.SetBinding(Label.TextProperty, new Binding("DateDecaissementFormat", stringFormat: "versé le {0}"));
                var detailImage = new Image
                {
                    AutomationId = "imgDetail",
                    Source = "chevron.png",
                    Margin = new Thickness(0, 8, 15, 8),
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center
                };
                // The source is the page, not the row item, so the chevron shows or hides on every
                // row at once.
                detailImage.SetBinding(Image.IsVisibleProperty, new Binding("Remboursements_Detail_Prestation", source: this));
                #endregion

                // Implementation du 'gridInfo'
                gridInfo.Children.Add(montantLabel, 0, 0);
                gridInfo.Children.Add(dateLabel, 1, 0);
                gridInfo.Children.Add(detailImage, 2, 0);

                // Création de la vue de notre 'ViewCell'
                var viewCell = new ViewCell { View = gridInfo };
                // Each new cell subscribes here, so the handler runs whenever a cell receives or
                // changes its row data.
                viewCell.BindingContextChanged += OnBindingContextChangedPrevoyance;
                return viewCell;
            });
		}
	}
}
