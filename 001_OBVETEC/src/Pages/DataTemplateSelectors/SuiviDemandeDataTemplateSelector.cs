using OBVETEC.Entites.Suivi;
using OBVETEC.Tools;
using Xamarin.Forms;

namespace OBVETEC.Pages.DataTemplateSelectors
{
    /// <summary>
    /// Picks the row template from the user type alone; the item and the container never enter the
    /// choice.
    /// </summary>
    class SuiviDemandeDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SuiviDemandeNonGSTemplate { get; set; }
        public DataTemplate SuiviDemandeGSTemplate { get; set; }

        /// <summary>
        /// Every row of one list gets the same template, since the result depends only on
        /// UserHelper.IsGrasSavoye().
        /// </summary>
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            return UserHelper.IsGrasSavoye() ? SuiviDemandeGSTemplate : SuiviDemandeNonGSTemplate;
        }
    }
}
