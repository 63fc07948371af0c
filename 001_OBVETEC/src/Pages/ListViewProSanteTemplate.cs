using Xamarin.Forms;

namespace OBVETEC.Pages
{
    /// <summary>
    /// Ligne de la liste des professionnels de santé : nom, adresse, téléphone, et les actions
    /// « S'y rendre » et « Téléphoner » de la page (root).
    /// </summary>
    public class ListViewProSanteTemplate
    {
        public ProfessionnelSantePage root;

        public object LoadDataTemplate()
        {
            var nom = new Label { FontAttributes = FontAttributes.Bold };
            nom.SetBinding(Label.TextProperty, "NomPrenom");
            var adresse = new Label { FontSize = 12 };
            adresse.SetBinding(Label.TextProperty, "Adresse");
            var ville = new Label { FontSize = 12 };
            ville.SetBinding(Label.TextProperty, new MultiBinding
            {
                Bindings = { new Binding("CodePostal"), new Binding("Ville") },
                StringFormat = "{0} {1}"
            });
            var telephone = new Label { FontSize = 12 };
            telephone.SetBinding(Label.TextProperty, "Telephone");

            var syRendre = Action("ProfessionnelSantePageListSyRendre");
            ((TapGestureRecognizer)syRendre.GestureRecognizers[0]).Tapped += root.Tap_Sy_Rendre;
            var telephoner = Action("ProfessionnelSantePageListTelephoner");
            ((TapGestureRecognizer)telephoner.GestureRecognizers[0]).Tapped += root.Tap_Telephoner;

            var cellule = new ViewCell
            {
                View = new StackLayout
                {
                    Padding = new Thickness(10, 5),
                    Spacing = 0,
                    Children =
                    {
                        nom, adresse, ville, telephone,
                        new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 20, Children = { syRendre, telephoner } }
                    }
                }
            };
            cellule.Appearing += root.Cell_OnAppearing;
            return cellule;
        }

        private static Label Action(string cle)
        {
            var label = new Label
            {
                Text = AppResources.getValue(cle),
                TextColor = (Color)Application.Current.Resources["VioletOBVETEC"],
                TextDecorations = TextDecorations.Underline
            };
            label.GestureRecognizers.Add(new TapGestureRecognizer());
            return label;
        }
    }
}
