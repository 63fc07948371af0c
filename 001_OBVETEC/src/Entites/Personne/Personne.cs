/*
 * Models a person as exchanged in JSON, keeping every date as a string. NomPrenom and
 * DateNaissanceFormat are JsonIgnore display values computed on each read. Clean rewrites four
 * date fields in place into one fixed pattern, so a copy serialized after Clean carries that
 * pattern.
 */
using System;
using System.Collections.Generic;
using OBVETEC.Tools;
using Newtonsoft.Json;

namespace OBVETEC.Entites.Personne
{
    public class Personne
    {
        public IdMelrono id { get; set; }
        public string bpu { get; set; }
        public string civilite { get; set; }
        public string nom { get; set; }
        public string nomJeuneFille { get; set; }
        public string prenom { get; set; }
        public string prenoms { get; set; }
        public string dateNaissance { get; set; }
        public string anneeNaissance { get; set; }
        public string codeLieuNaissance { get; set; }
        public string lieuNaissance { get; set; }
        public string codePays { get; set; }
        public string codeDepartementNaissance { get; set; }
        public string codeNationalite { get; set; }
        public string codePostalProspect { get; set; }
        public string dateDeces { get; set; }
        public string rangNaissance { get; set; }
        public string sexe { get; set; }
        public string situationFamiliale { get; set; }
        public string statut { get; set; }
        public string sousStatut { get; set; }
        public string dateAnciennete { get; set; }
        public string datePremiereMutualisation { get; set; }
        public DonneeRO donneeRO { get; set; }
        public List<Identifiant> identifiants { get; set; }


        /// <summary>
        /// String conversion yields nom then prenom, the same text as NomPrenom.
        /// </summary>
        public override string ToString()
        {
            return NomPrenom;
        }

        [JsonIgnore]
        public string NomPrenom
        {
            get
            {
                // Null parts become empty in concatenation, so nom "A" with a null prenom gives "A
                // " with a trailing space.
                return this.nom + " " + this.prenom;
            }
        }

        [JsonIgnore]
        public string DateNaissanceFormat
        {
            get
            {
                return DateHelper.formatDate(this.dateNaissance);

            }
        }

        /// <summary>
        /// Only non-null fields are touched, and an empty string is not null, so it is still
        /// parsed. Each value goes through DateHelper.createDateTime and is rewritten, e.g. 5 March
        /// 1980 at midnight becomes 1980-03-05T00:00:00; a second call reparses the already
        /// rewritten text.
        /// </summary>
        public void Clean()
        {
            if (this.dateNaissance != null)
            {
                var dateNaissance = DateHelper.createDateTime(this.dateNaissance);
                // No format provider is given, so the ':' in the pattern becomes the current
                // culture's time separator.
                this.dateNaissance = String.Format("{0:yyyy-MM-ddTHH:mm:ss}", dateNaissance);
            }
            if (this.dateAnciennete != null)
            {
                var dateAnciennete = DateHelper.createDateTime(this.dateAnciennete);
                this.dateAnciennete = String.Format("{0:yyyy-MM-ddTHH:mm:ss}", dateAnciennete);
            }

            if (this.datePremiereMutualisation != null)
            {
                var datePremiereMutualisation = DateHelper.createDateTime(this.datePremiereMutualisation);
                this.datePremiereMutualisation = String.Format("{0:yyyy-MM-ddTHH:mm:ss}", datePremiereMutualisation);
            }
            if (this.dateDeces != null)
            {
                var dateDeces = DateHelper.createDateTime(this.dateDeces);
                this.dateDeces = String.Format("{0:yyyy-MM-ddTHH:mm:ss}", dateDeces);
            }
        }

    }
}
