using Xamarin.Forms;

namespace OBVETEC.Control
{
    /// <summary>
    /// Étiquette sur un fond arrondi de couleur CurvedBackgroundColor.
    /// </summary>
    public class RoundedLabel : Label
    {
        public static readonly BindableProperty CurvedBackgroundColorProperty =
            BindableProperty.Create(nameof(CurvedBackgroundColor), typeof(Color), typeof(RoundedLabel), Color.Default);

        public static readonly BindableProperty CurvedCornerRadiusProperty =
            BindableProperty.Create(nameof(CurvedCornerRadius), typeof(double), typeof(RoundedLabel), 12d);

        public Color CurvedBackgroundColor
        {
            get { return (Color)GetValue(CurvedBackgroundColorProperty); }
            set { SetValue(CurvedBackgroundColorProperty, value); }
        }

        public double CurvedCornerRadius
        {
            get { return (double)GetValue(CurvedCornerRadiusProperty); }
            set { SetValue(CurvedCornerRadiusProperty, value); }
        }
    }
}
