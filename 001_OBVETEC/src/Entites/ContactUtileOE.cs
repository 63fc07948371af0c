/*
 * Describes one contact entry with optional phone, email and a page type to open; the has* getters
 * report which of these are present.
 */
using System;
namespace OBVETEC.Entites
{
    public class ContactUtileOE
    {
        public string titre { get; set; }
        public string description { get; set; }
        public string numeroTelephone { get; set; }
        public string adresseEmail { get; set; }
        public Type redirectPage { get; set; }

        /// <summary>
        /// Null and empty strings both count as absent here and in hasEmail, while hasRedirectPage
        /// checks only for null.
        /// </summary>
        public bool hasTelephone
        {
            get { return !string.IsNullOrEmpty(numeroTelephone); }
        }
        public bool hasEmail
        {
            get { return !string.IsNullOrEmpty(adresseEmail); }
        }

        public bool hasRedirectPage
        {
            get { return this.redirectPage != null; }
        }
    }
}
