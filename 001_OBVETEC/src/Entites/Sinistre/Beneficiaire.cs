/*
 * Identifies a beneficiary by bpu, last name and first name, with a display form of the first
 * name.
 */
using System;

namespace OBVETEC.Entites.Sinistre
{
    public class Beneficiaire
    {
        public string bpuBeneficiaire { get; set; }
        public string nomBeneficiaire { get; set; }
        public string prenomBeneficiaire { get; set; }

        /// <summary>
        /// Uppercases the first letter and lowercases the rest, e.g. "xYZ" gives "Xyz"; null or
        /// empty is returned unchanged, and both case changes follow the current culture.
        /// </summary>
        public string PrenomBeneficiaireFormat
        {
            get
            {
                if (string.IsNullOrEmpty(prenomBeneficiaire))
                    return prenomBeneficiaire;

                if (prenomBeneficiaire.Length == 1)
                    return prenomBeneficiaire.ToCharArray()[0].ToString().ToUpper();

                return prenomBeneficiaire.ToCharArray()[0].ToString().ToUpper() + prenomBeneficiaire.Substring(1).ToLower();
            }
        }
    }
}
