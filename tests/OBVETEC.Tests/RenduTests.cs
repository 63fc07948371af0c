/*
 * Checks that the Android renderers created for the shown pages set the expected native
 * properties. Vue gets the native view of an element's renderer through Plateforme and casts it to
 * the Android type the assertion needs, so an unexpected view type throws InvalidCastException.
 */
using System.Linq;
using Android.Graphics.Drawables;
using OBVETEC.Control;
using OBVETEC.Pages;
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

            // Single fails if the page holds no button, or several buttons, with the submit label.
            var bouton = Plateforme.Arbre(page).OfType<Button>().Single(b => b.Text == AppResources.TransmettreUnJustificatifValiderBoutonLabel);
            Assert.False(Vue<global::Android.Widget.Button>(bouton).AllCaps);

            var liste = Vue<global::Android.Widget.EditText>(page.FindByName<CustomPicker>("pickerTypeDemande"));
            // The picker is rendered as an edit text with an arrow drawable as its background.
            Assert.Equal(OBVETEC.Droid.Resource.Drawable.down_arrow_violet, liste.BackgroundResource);
            Assert.Equal(14, liste.TextSize);
            Assert.Equal(global::Android.Views.GravityFlags.Start | global::Android.Views.GravityFlags.CenterVertical, liste.Gravity);

            var zone = Vue<FormsEditText>(page.FindByName<MyEditor>("Message"));
            Assert.Equal(15, zone.PaddingLeft);
            Assert.Equal(global::Android.Text.InputTypes.ClassText | global::Android.Text.InputTypes.TextFlagNoSuggestions, zone.InputType);
            Assert.Equal(0, ((GradientDrawable)zone.Background).Color);

            appli.Faire("go professionnel_sante");
            // The first entry cell on the search page gets a smaller left padding than the message
            // editor.
            var champ = Plateforme.Arbre(Plateforme.PageCourante).OfType<MyEntryCell>().First();
            Assert.Equal(5, Vue<FormsEditText>(champ).PaddingLeft);
        }
    }
}
