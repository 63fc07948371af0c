/*
 * An item with image name and url, callback url, GA_label and an optional display window as
 * nullable dates.
 */
using System;

namespace OBVETEC.Entites
{
    public class SpinnerOE
    {
        public string nomImage { get;set; }
        public string urlImage { get; set; }
        /// <summary>
        /// Read-only alias of urlImage under a second name.
        /// </summary>
        public string ImageBanTextSpinner { get { return urlImage; } }
        public string urlCallback { get; set; }
        public string GA_label { get; set; }

        public DateTime? dateDebutAffichage { get; set; }
        public DateTime? dateFinAffichage { get; set; }
    }
}
