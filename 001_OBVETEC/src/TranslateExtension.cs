using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace OBVETEC
{
    /// <summary>
    /// Extension XAML {i18n:Translate …} : renvoie le texte de la clé dans AppResources,
    /// ou la clé elle-même quand elle n'a pas de traduction.
    /// </summary>
    [ContentProperty("Text")]
    public class TranslateExtension : IMarkupExtension
    {
        #region Properties

        public string Text { get; set; }

        #endregion

        #region Methods

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
            {
                return string.Empty;
            }
            return AppResources.getValue(Text) ?? Text;
        }

        #endregion
    }
}
