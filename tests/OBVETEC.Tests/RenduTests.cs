using System.IO;
using System.Linq;
using Android.Graphics.Drawables;
using OBVETEC.Control;
using OBVETEC.Pages;
using SkiaSharp;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace OBVETEC.Tests
{
    /// <summary>Les moteurs de rendu Android, créés pour les éléments des pages montrées.</summary>
    public class RenduTests
    {
        private static T Vue<T>(VisualElement element) where T : global::Android.Views.View => (T)Plateforme.RenduDe(element).View;

        [Fact]
        public void BoutonsListesEtZonesDeTexte()
        {
            var appli = Appli.Connectee();
            appli.Faire("go nous_ecrire");
            var page = (NousEcrirePage)Plateforme.PageCourante;

            var bouton = page.FindByName<Button>("Button_Valider") ?? Plateforme.Arbre(page).OfType<Button>().First();
            Assert.False(Vue<global::Android.Widget.Button>(bouton).AllCaps);

            var liste = Vue<global::Android.Widget.EditText>(page.FindByName<CustomPicker>("pickerTypeDemande"));
            Assert.Equal(OBVETEC.Droid.Resource.Drawable.down_arrow_violet, liste.BackgroundResource);
            Assert.Equal(14, liste.TextSize);
            Assert.Equal(global::Android.Views.GravityFlags.Start | global::Android.Views.GravityFlags.CenterVertical, liste.Gravity);

            var zone = Vue<FormsEditText>(page.FindByName<MyEditor>("Message"));
            Assert.Equal(15, zone.PaddingLeft);
            Assert.Equal(global::Android.Text.InputTypes.TextFlagNoSuggestions, zone.InputType);
            Assert.Equal(0, ((GradientDrawable)zone.Background).Color);

            appli.Faire("go professionnel_sante");
            var champ = Plateforme.Arbre(Plateforme.PageCourante).OfType<MyEntryCell>().First();
            Assert.Equal(5, Vue<FormsEditText>(champ).PaddingLeft);
        }

        [Fact]
        public void ImageEtiquetteArrondieEtCadre()
        {
            var appli = Appli.Connectee();
            appli.Faire("go justificatif");
            var page = Plateforme.PageCourante;
            var source = Path.Combine(Plateforme.DossierDonnees, "vignette.png");
            using (var bitmap = new SKBitmap(40, 30))
            using (var data = SKImage.FromBitmap(bitmap).Encode(SKEncodedImageFormat.Png, 100))
            using (var flux = File.Create(source))
            {
                data.SaveTo(flux);
            }
            var image = new MyImage { Source = ImageSource.FromFile(source) };
            var etiquette = new RoundedLabel { Text = "3", CurvedBackgroundColor = Color.Red, CurvedCornerRadius = 10, Padding = new Thickness(4) };
            var cadre = new Border { Stroke = Color.Blue, StrokeThickness = new Thickness(2), CornerRadius = 8, Padding = new Thickness(3), Content = new Label { Text = "x" } };
            var pile = Plateforme.Arbre(page).OfType<StackLayout>().First(p => p.IsVisible);
            Plateforme.Boucle.Executer(() =>
            {
                pile.Children.Add(image);
                pile.Children.Add(etiquette);
                pile.Children.Add(cadre);
            });

            using (var png = SKBitmap.Decode(image.GetBytes()))
            {
                Assert.Equal(40, png.Width);
                Assert.Equal(30, png.Height);
            }
            var fond = (GradientDrawable)Vue<global::Android.Widget.TextView>(etiquette).Background;
            Assert.Equal(20f, fond.CornerRadius);
            Assert.Equal(4, Vue<global::Android.Widget.TextView>(etiquette).PaddingLeft);
            var rendu = (global::Android.Views.ViewGroup)Plateforme.RenduDe(cadre);
            Assert.Equal(10, rendu.PaddingLeft);
            Assert.IsType<LayerDrawable>(rendu.Background);
        }
    }
}
