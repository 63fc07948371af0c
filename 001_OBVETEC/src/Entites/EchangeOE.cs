/*
 * Models one message exchange as read from JSON, with display-only properties marked JsonIgnore so
 * Newtonsoft neither reads nor writes them. Setting statut also derives StatutFormat, and
 * ColorStatut reads that derived text, so the color is correct only after statut has been
 * assigned. LastEmetteur and the formatted dates are computed from messages and the raw date
 * strings on each read, nothing cached.
 */
using System.Collections.Generic;
using System.Linq;
using OBVETEC.Tools;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace OBVETEC.Entites
{
    public class EchangeOE
    {
        public string id { get; set; }
        public string numEchange { get; set; }
        public string type { get; set; }
        public string objet { get; set; }
        public string canal { get; set; }
        public string priorite { get; set; }
        public string dateEchange { get; set; }
        public string bpuPersonne { get; set; }
        public string secteur { get; set; }
        public List<MessageOE> messages { get; set; }

        Color colorStatut;
        string Statut;
        string objetFormat;
        string statutFormat;

        [JsonIgnore]
        public string dateLastMessage { get; set; }

        /// <summary>
        /// dateLastMessage is JsonIgnore too, so code must fill it after deserialization before
        /// this formatted view shows anything.
        /// </summary>
        [JsonIgnore]
        public string DateLastMessage
        {
            get { return DateHelper.formatDate(this.dateLastMessage); }
        }

        [JsonIgnore]
        public Color ColorStatut
        {
            set{
                colorStatut = value;
            }
            get
            {

                // Only statutFormat "En cours" gets #339966; any other text, including null when
                // statut was never set, gets #E77960.
                if (this.statutFormat == "En cours")
                    return Color.FromHex("#339966");
                return Color.FromHex("#E77960");
            }
        }

        public string statut
        {
            set
            {
                // Only the exact value OUVERTE maps to "En cours"; null, lowercase or any other
                // value yields "Terminée". Because statut is not JsonIgnore, deserialization runs
                // this setter too.
                if (value == "OUVERTE") { statutFormat = "En cours"; }
                else
                {
                    statutFormat = "Terminée";
                }
                Statut = value;
            }
            get
            {
                return Statut;
            }
        }

        [JsonIgnore]
        public string ObjetFormat
        {
            set
            {
                objetFormat = value;
            }
            get
            {
              return objetFormat;
            }
        }

        [JsonIgnore]
        public string StatutFormat
        {
            set
            {
                // A direct write here holds only until the next statut assignment overwrites it.
                statutFormat = value;
            }
            get{
                return statutFormat;
            }
        }

        [JsonIgnore]
        public FontAttributes FontBoldNewMessage { get; set; }

        [JsonIgnore]
        public string ImageIcone { get; set; }

        [JsonIgnore]
        public string LastEmetteur
        {
            get
            {
                // Returns an empty string, not null, when there are no messages.
                if (messages == null || messages.Count == 0) return "";
                {
                    // Orders messages by parsed creation date, newest first, and returns the
                    // sender of the first one; LINQ ordering is stable, so equal dates keep list
                    // order.
                    foreach (var item in from c in messages
                                         orderby DateHelper.createDateTime(c.dateCreation) descending
                                         select c)
                        return item.codeEmetteur;
                }
                return "";
            }

        }

        [JsonIgnore]
        public string DateEchangeFormat
        {
            get{
                // Formats the raw dateEchange string on every read.
                return DateHelper.formatDate(dateEchange);
            }
        }

    }
}
