using System.Linq.Expressions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityIndicatorApp : StackLayout
    {
        public static BindableProperty IsBusyProperty =
            BindableProperty.Create<ActivityIndicatorApp, bool>(
                p => p.IsBusy, default(bool), propertyChanged: null);

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set
            {
                // The bindable property notifies bindings whose source is this view; the XAML
                // bindings here read IsBusy from the inherited BindingContext instead.
                SetValue(IsBusyProperty, value);
            }
        }

        public ActivityIndicatorApp()
        {
            InitializeComponent();
        }
    }
}
