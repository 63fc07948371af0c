using Xamarin.Forms;

namespace OBVETEC.Control
{
    /// <summary>
    /// Liste dont une ligne touchée ne reste pas sélectionnée.
    /// </summary>
    public class NonSelectableListView : ListView
    {
        public NonSelectableListView()
        {
            ItemSelected += (sender, e) => SelectedItem = null;
        }
    }
}
