using Xamarin.Forms;

namespace OBVETEC.Control
{
    /// <summary>
    /// Zone de texte sans soulignement ni suggestions, décalée de LeftPadding pixels à gauche.
    /// </summary>
    public class MyEditor : Editor
    {
        public static readonly BindableProperty LeftPaddingProperty =
            BindableProperty.Create(nameof(LeftPadding), typeof(int), typeof(MyEditor), 0);

        public int LeftPadding
        {
            get { return (int)GetValue(LeftPaddingProperty); }
            set { SetValue(LeftPaddingProperty, value); }
        }
    }
}
