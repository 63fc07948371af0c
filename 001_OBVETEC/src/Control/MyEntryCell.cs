using Xamarin.Forms;

namespace OBVETEC.Control
{
    /// <summary>
    /// Champ de saisie sans soulignement, décalé de LeftPadding pixels à gauche.
    /// </summary>
    public class MyEntryCell : Entry
    {
        public static readonly BindableProperty LeftPaddingProperty =
            BindableProperty.Create(nameof(LeftPadding), typeof(double), typeof(MyEntryCell), 0d);

        public double LeftPadding
        {
            get { return (double)GetValue(LeftPaddingProperty); }
            set { SetValue(LeftPaddingProperty, value); }
        }
    }
}
