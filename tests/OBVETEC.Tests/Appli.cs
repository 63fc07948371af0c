/*
 * Drives one app instance for a test. Demarrer resets the static state that tests share: test
 * server, session, pending alerts and the saved properties file. Only then does it build an Ecran.
 * Every later action goes through Faire, which sends one text command to that screen and keeps the
 * returned text in the Ecran property. N, Toucher, Saisir and Choisir find an interactive element
 * by a fragment of its line in that text, then turn it into a numbered tap, type or pick command.
 * So each helper reads the screen left by the previous call.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using OBVETEC.Hote;
using OBVETEC.Tools;
using Xamarin.Forms.Platform.Android;

namespace OBVETEC.Tests
{
    /// <summary>
    /// L'application démarrée par MainActivity sur l'hôte stand-in, contre le serveur de test,
    /// et conduite comme l'hôte la conduit : commandes, et éléments trouvés par leur texte.
    /// </summary>
    public class Appli
    {
        /// <summary>
        /// The object that runs commands; the Ecran property below only holds the text it last
        /// returned.
        /// </summary>
        private readonly Ecran ecran;

        public string Ecran { get; private set; }

        private Appli()
        {
            // Qualified with its namespace because, inside this class, the simple name Ecran
            // resolves to the string property and not to the type.
            ecran = OBVETEC.Hote.Ecran.Demarrer();
            Ecran = ecran.Texte();
        }

        /// <summary>Une application neuve : session fermée et, sauf demande, identité oubliée.</summary>
        public static Appli Demarrer(bool garderProprietes = false)
        {
            ServeurDeTest.Assurer();
            // A session left open by an earlier test is closed on the platform loop, so every
            // Appli starts logged out whatever ran before.
            if (UserHelper.loggedPersonne != null)
            {
                Plateforme.Boucle.Executer(UserHelper.LogOut);
            }
            UserHelper.DisableLogOut = false;
            // ToList takes a copy because the loop removes from Plateforme.Alertes. Each alert
            // still waiting from an earlier test is answered false, so none is left pending when
            // the new screen starts.
            foreach (var alerte in Plateforme.Alertes.ToList())
            {
                Plateforme.Alertes.Remove(alerte);
                Plateforme.Boucle.Executer(() => alerte.SetResult(false));
            }
            if (!garderProprietes)
            {
                // File.Delete does nothing when the file is absent, so a first run works too.
                // Keeping the file lets a test check, after a restart, the remembered identity or
                // a notice that was hidden.
                File.Delete(Path.Combine(Plateforme.DossierDonnees, "proprietes.json"));
            }
            return new Appli();
        }

        public static Appli Connectee(string login = "A1234567", string motDePasse = "123456")
        {
            var appli = Demarrer();
            appli.SeConnecter(login, motDePasse);
            return appli;
        }

        public string Faire(string commande)
        {
            Ecran = ecran.Executer(commande);
            return Ecran;
        }

        /// <summary>Numéro du premier élément interactif dont la ligne contient le fragment.</summary>
        public int N(string fragment, int rang = 0)
        {
            // Only lines of the form optional indent, [number], space, text count. For example, "
            // [3] champ «» :" gives 3 for the fragment "champ". Numbers stay in screen order, so
            // rang 1 picks the second matching line.
            var numeros = Regex.Matches(Ecran, @"^\s*\[(\d+)\] (.*)$", RegexOptions.Multiline)
                .Where(m => m.Groups[2].Value.Contains(fragment)).Select(m => int.Parse(m.Groups[1].Value)).ToList();
            // With fewer than rang + 1 matches this throws with the whole screen in the message,
            // rather than failing on the list index.
            if (numeros.Count <= rang)
            {
                throw new InvalidOperationException("« " + fragment + " » introuvable dans :\n" + Ecran);
            }
            return numeros[rang];
        }

        public bool Montre(string fragment) => Ecran.Contains(fragment);

        public string Toucher(string fragment, int rang = 0) => Faire("tap " + N(fragment, rang));

        public string Saisir(string fragment, string texte, int rang = 0) => Faire("type " + N(fragment, rang) + " " + texte);

        public string Choisir(string fragment, string element) => Faire("pick " + N(fragment) + " " + element);

        public string Repondre(bool oui) => Faire("answer " + (oui ? "yes" : "no"));

        /// <summary>L'identifiant saisi, le mot de passe tapé sur le pavé, puis Connexion.</summary>
        public string SeConnecter(string login, string motDePasse)
        {
            // The empty identifier field is filled only when it is on screen. When an identity is
            // remembered from an earlier start it is absent, and only the pad is used.
            if (Montre("champ «» :"))
            {
                Saisir("champ «» :", login);
            }
            // Each digit is a button labelled [d], found by the fragment "[1]", "[2]" and so on,
            // so the password must be digits only.
            foreach (char chiffre in motDePasse)
            {
                Toucher("[" + chiffre + "]");
            }
            return Toucher("[Connexion]");
        }
    }
}
