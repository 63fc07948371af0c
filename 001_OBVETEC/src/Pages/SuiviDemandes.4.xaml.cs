using Xamarin.Forms;

namespace OBVETEC.Pages
{
    public partial class SuiviDemandes : ContentPage
    {
        /// <summary>
        /// Builds the ViewCell for one request row. It returns object, not ViewCell, so it can be
        /// used as the factory of a DataTemplate, which calls it once for each cell it creates.
        /// </summary>
        private object LoadDemandeTemplate()
        {
            var cell = new ViewCell();
            // Every cell that is built gets this handler, so the page can react when a recycled
            // row is bound to another request.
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
            // The binding paths are relative to the cell's binding context, so each item must
            // expose a "demande" member that holds libelle, id and dateOuverture.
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
            // The id is formatted into the text, so reference 42 shows "Référence : 42".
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

        private Color GetVioletColor()
        {
            // The page's own resources take precedence. Application.Current.Resources is read only
            // when the key is not found there, and the indexer throws if the app does not define
            // the key either.
            if (Resources != null && Resources.TryGetValue("VioletOBVETEC", out var value))
                return (Color)value;
            return (Color)Application.Current.Resources["VioletOBVETEC"];
        }
    }
}
