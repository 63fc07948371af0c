using Xamarin.Forms;

namespace OBVETEC.Control
{
    /// <summary>
    /// Liste déroulante avec marges intérieures et chevron (ChevronName : down_arrow ou
    /// down_arrow_violet).
    /// </summary>
    public class SimpleCustomPicker : Picker
    {
        public static readonly BindableProperty ChevronNameProperty =
            BindableProperty.Create(nameof(ChevronName), typeof(string), typeof(SimpleCustomPicker), "down_arrow");

        public static readonly BindableProperty PaddingProperty =
            BindableProperty.Create(nameof(Padding), typeof(Thickness), typeof(SimpleCustomPicker), default(Thickness));

        public string ChevronName
        {
            get { return (string)GetValue(ChevronNameProperty); }
            set { SetValue(ChevronNameProperty, value); }
        }

        public Thickness Padding
        {
            get { return (Thickness)GetValue(PaddingProperty); }
            set { SetValue(PaddingProperty, value); }
        }
    }

    /// <summary>
    /// La liste déroulante des formulaires ; rendue comme SimpleCustomPicker.
    /// </summary>
    public class CustomPicker : SimpleCustomPicker
    {
    }
}
