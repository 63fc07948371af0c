using OBVETEC.Core.Infrastructure;
using OBVETEC.Pages.Authentication;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SuiviDemandes : ContentPage
    {
        void OnBindingContextChangedDemande(Object sender, EventArgs args)
        {
            // Only ever attached to cells built by CreateDemandeCell, so the cast holds; the
            // context must be a DemandeDTO or the next cast throws.
            var viewCell = (ViewCell)sender;
            // Detached after the first change, so OnPropertyChanged fires once per cell even if
            // the context is replaced later.
            viewCell.BindingContextChanged -= OnBindingContextChangedDemande;

            var demande = (DemandeDTO)viewCell.BindingContext;
            // Raised once the cell has its context so the visibility bindings such as isEnAttente
            // read the current values.
            demande.OnPropertyChanged();
        }

        /// <summary>
        /// Column 0 holds one icon per status stacked over all three rows; column 1 holds title,
        /// reference and date, at a 1:5 width ratio.
        /// </summary>
        ViewCell CreateDemandeCell()
        {
            var viewCell = new ViewCell();
            viewCell.BindingContextChanged += OnBindingContextChangedDemande;

            var grid = new Grid { Padding = new Thickness(0, 10, 0, 10) };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });

            // All three icons share one cell; the isEnAttente, isEnCours and isTermine bindings
            // decide which are shown.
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
            reference.SetBinding(Label.TextProperty, new Binding("demande.id", stringFormat: "Référence : {0}"));
            Grid.SetRow(reference, 1);
            Grid.SetColumn(reference, 1);
            grid.Children.Add(reference);

            // Waiting and in-progress requests both show the opening date, finished ones the
            // closing date; all three labels sit in row 2.
            grid.Children.Add(CreateDateLabel("demande.dateOuverture", "isEnAttente"));
            grid.Children.Add(CreateDateLabel("demande.dateOuverture", "isEnCours"));
            grid.Children.Add(CreateDateLabel("demande.dateFermeture", "isTermine"));

            viewCell.View = grid;
            return viewCell;
        }

        /// <summary>
        /// iconKey names a glyph resource drawn with the MaterialIcons font, not the text itself.
        /// </summary>
        Label CreateStatusIcon(string iconKey, Color color, string visibilityPath)
        {
            var icon = new Label
            {
                FontFamily = (string)FindResource("MaterialIcons"),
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
            // Unlike the icons, the caller adds the label to the grid.
            return date;
        }

        /// <summary>
        /// Page resources win over application resources; a key missing from both makes the
        /// application lookup throw.
        /// </summary>
        object FindResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
