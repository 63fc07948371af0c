/*
 * Holds the logged-in member's session in static fields and builds it in logIn. logIn clears the
 * access token, checks the app version against the server and authenticates to get a BPU. It then
 * starts the partner token fetch without awaiting it and loads the person, the contracts kept by
 * affinity group, the permissions and the reimbursement count. Finally it refreshes the
 * unavailability messages now and every five minutes. EraseDataInMemory clears the session, LogOut
 * also navigates to the login route, and a timeout in most back-end calls here ends in LogOut.
 */
using OBVETEC.Entites;
using OBVETEC.Entites.Coordonnee;
using OBVETEC.Entites.Personne;
using OBVETEC.Entites.Exceptions;
using OBVETEC.Services;
using OBVETEC.Tools;
using Microsoft.AppCenter.Analytics;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using OBVETEC.Entites.CoordonneeBancaire;
using OBVETEC.Entites.Contrat;

namespace OBVETEC.Tools
{
    class UserHelper
    {
        //Personne loggee
        public static Personne loggedPersonne;
        /// <summary>
        /// Filled lazily by chargerInformationsPersonnelles. null means not loaded yet; an empty
        /// list means loaded with nothing found.
        /// </summary>
        public static List<Coordonnee> loggedPersonneCoordonnee;
        public static List<CoordonneeBancaire> loggedPersonneCoordonneeBancaire;

        /// <summary>
        /// Set by GetSanteClairToken after an unawaited request, so it may still be null just after
        /// logIn returns. It stays null if that request fails.
        /// </summary>
        public static string tokenSanteClair;

        public static int NbRemboursements { get; set; }

        public static List<Contrat> Contrats { get; set; }

        public static Contrat Contrat
        {
            get
            {
                // Returns the first contract kept by logIn, or null before login or when no
                // contract was kept.
                return Contrats == null || Contrats.Count == 0 ? null : Contrats[0];
            }
        }

        /// <summary>
        /// Filled by logIn from the permission service for the member number, and null again after
        /// EraseDataInMemory.
        /// </summary>
        public static Dictionary<string, object> Permissions { get; set; }

        /// <summary>
        /// Retourne le mail personnel
        /// </summary>
        public static string mailLoggedPersonne
        {
            get
            {
                if (loggedPersonneCoordonnee != null)
                {
                    foreach (Coordonnee coordonnee in loggedPersonneCoordonnee)
                    {
                        // Only an active entry typed EMAIL_PERSONNEL whose media part is an Email
                        // qualifies. Anything else, nulls included, is skipped, and the first
                        // match wins.
                        if (coordonnee == null || coordonnee.refCoordonnee == null || coordonnee.refCoordonnee.type == null ||
                        !coordonnee.refCoordonnee.type.Equals("EMAIL_PERSONNEL") || !coordonnee.active || coordonnee.coordonneeMediatique == null
                        || (!(coordonnee.coordonneeMediatique is Email)))
                        {
                            continue;
                        }
                        Email mediatique = coordonnee.coordonneeMediatique as Email;
                        if (mediatique != null && mediatique.valeur.valeur != null)
                        {
                            return mediatique.valeur.valeur;
                        }
                    }
                }
                // Reached when no personal email is found. The miss is reported to App Center
                // Analytics with the member's BPU before null is returned.
                Analytics.TrackEvent("Mail non trouve", new Dictionary<string, string> { { "BPU", loggedPersonne.bpu } });
                return null;
            }
        }

        /// <summary>
        /// Set by logIn when the member-level affinity group code equals one of two fixed codes,
        /// and read through IsGrasSavoye().
        /// </summary>
        private static bool isGrasSavoye = false;

        public static string numAdherent;

        public static string NumAdherent
        {
            get { return numAdherent; }
            set { numAdherent = value; }
        }

        public static string identifiantLogin;
        public static string IdentifiantLogin
        {
            get { return identifiantLogin; }
            set { identifiantLogin = value; }
        }

        public static string clientNumberAlmerys;

        public static bool DisableLogOut = false;

        public static string ClientNumberAlmerys
        {
            get { return clientNumberAlmerys; }
            set { clientNumberAlmerys = value; }
        }

        /// <summary>
        /// Becomes true as soon as any beneficiary of any guarantee of any kept contract has status
        /// SUSPENDU. Null guarantee or beneficiary lists are skipped, and null Contrats gives
        /// false.
        /// </summary>
        public static bool isSuspendu
        {
            get
            {
                if (Contrats == null)
                {
                    return false;
                }
                foreach (Contrat Contrat in Contrats)
                {
                    if (Contrat.garanties == null)
                    {
                        continue;
                    }
                    foreach (Garantie G in Contrat.garanties)
                    {
                        if (G.beneficiaires == null)
                        {
                            continue;
                        }
                        foreach (Beneficiaire B in G.beneficiaires)
                        {
                            if ("SUSPENDU".Equals(B.statut))
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
        }

        public static bool IsGrasSavoye()
        {
            return isGrasSavoye;
        }

        /// <summary>
        /// Loads contact details and bank details for the BPU, each only if not loaded yet, so
        /// repeated calls reuse the session's lists. A timeout logs the user out and returns false;
        /// otherwise the method returns true.
        /// </summary>
        public static async Task<bool> chargerInformationsPersonnelles(string bpu)
        {
            //Chargement des coordonnees
            if (loggedPersonneCoordonnee == null)
            {
                ICoordonneeRestService coordonneeService = DependencyService.Get<ICoordonneeRestService>();
                try
                {
                    loggedPersonneCoordonnee = await coordonneeService.GetCoordonneesByBpuPersonneCriteres(bpu);
                }
                catch (TimeoutApplicationException)
                {
                    LogOut();
                    return false;
                }
                // A null reply is stored as an empty list so the null check above does not fetch
                // again on the next call.
                if (loggedPersonneCoordonnee == null)
                {
                    loggedPersonneCoordonnee = new List<Coordonnee>();
                }

                foreach (Coordonnee c in loggedPersonneCoordonnee)
                {
                    // Clean is applied to each entry once, right after loading.
                    c.Clean();
                }
            }

            //Chargement des coordonnées bancaires
            if (loggedPersonneCoordonneeBancaire == null)
            {
                ICoordonneeBancaireRestService coordonneeService = DependencyService.Get<ICoordonneeBancaireRestService>();
                try
                {
                    loggedPersonneCoordonneeBancaire = await coordonneeService.GetCoordonneesBancaireByBpuPersonne(bpu);
                }
                catch (TimeoutApplicationException)
                {
                    LogOut();
                    return false;
                }
                if (loggedPersonneCoordonneeBancaire == null)
                {
                    loggedPersonneCoordonneeBancaire = new List<CoordonneeBancaire>();
                }
            }


            return true;
        }



        /// <summary>
        /// Connecter un utilisateur avec un parametre logIn et password
        /// Enregistre l'utilisateur en memoire et en bdd
        /// </summary>
        /// <param name="login"></param>
        /// <param name="password"></param>
        public static async Task<string> logIn(string login, string password)
        {
            // An empty token is also the signal that stops the refresh timer started further down.
            HttpHelper.accessToken = string.Empty;
            try
            {
                IAuthentificationRestService authService = DependencyService.Get<IAuthentificationRestService>();

                IAppMobileRestService appMobileService = DependencyService.Get<IAppMobileRestService>();
                string versionActuelle = await appMobileService.consulterNumeroVersion();
                if (versionActuelle == null)
                {
                    throw new InvalidOperationException(AppResources.ErrorMessageVersionApp);
                }

                IInfoService info = DependencyService.Get<IInfoService>();
                // The part before the first dot of each version is compared as the major number,
                // e.g. server "3.1.0" gives 3 and "10.0" gives 10. A non-digit major makes Convert
                // throw.
                int iVersionActuelle = Convert.ToInt32(versionActuelle.Trim().Split('.')[0]);
                int iVersionFront = Convert.ToInt32(info.AppVersionSimpleName.Trim().Split('.')[0]);
                // The login is refused when the server version does not start with the app's
                // version and the app's major number is not above the server's. E.g. with server
                // 3.1.0, app 3.1 passes, app 3.0 is refused and app 4.0 passes.
                if (!versionActuelle.StartsWith(info.AppVersionSimpleName.Trim()) && iVersionFront <= iVersionActuelle)
                {
                    throw new InvalidOperationException(AppResources.ErrorMessageVersionApp);
                }
                else
                {
                    HttpHelper.appVersion = info.AppVersionSimpleName.Trim();
                }
                String bpu;
                try
                {
                    // Here an InvalidOperationException means refused credentials, not an error.
                    // The version errors above are thrown outside this inner try and reach the
                    // outer catch, which clears the session and rethrows.
                    bpu = await authService.authentifier(login, password);
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
                if (bpu == null) return null;
                // Not awaited: the partner token loads in the background while login continues,
                // and a failure there does not stop the login.
                GetSanteClairToken(login, password);
                // The member number is the login without its first character, e.g. A12345 gives
                // 12345.
                NumAdherent = login.Substring(1);
                IdentifiantLogin = login;


                IPersonneRestService personneService = DependencyService.Get<IPersonneRestService>();
                loggedPersonne = await personneService.consulterPersonne(bpu);
                loggedPersonne.Clean();

                IContratRestService serviceContrat = DependencyService.Get<IContratRestService>();
                List<Contrat> TmpContrats = await serviceContrat.GetContratsByNumAdherent(numAdherent);
                Contrats = new List<Contrat>();
                bool WasLamie = false;

                // A lookup with no contract number gives the member-level affinity group, which
                // supplies the client number and the group flag. A null reply throws at the next
                // line and fails the login.
                GroupeAffinitaireOE groupeAffinitaire = await serviceContrat.GetGroupeAffinitaire(null, numAdherent);
                ClientNumberAlmerys = groupeAffinitaire.codeClientAlmerys;

                isGrasSavoye = ("GRAS_SAVOYE_MB".Equals(groupeAffinitaire.codeGroupeAffinitaire) || "GRAS_SAVOYE_HMB".Equals(groupeAffinitaire.codeGroupeAffinitaire));

                // Each contract costs one more group lookup. Contracts with no group code are
                // dropped silently, those whose code contains the marker are dropped and flagged,
                // and the rest are kept.
                foreach (Contrat Contrat in TmpContrats)
                {
                    groupeAffinitaire = await serviceContrat.GetGroupeAffinitaire(Contrat.numContrat, Contrat.numAdherent);
                    if (groupeAffinitaire == null || groupeAffinitaire.codeGroupeAffinitaire == null)
                    {
                        continue;
                    }
                    if (groupeAffinitaire.codeGroupeAffinitaire.Contains("LAMIE"))
                    {
                        WasLamie = true;
                    }
                    else
                    {
                        Contrats.Add(Contrat);
                    }
                }

                // When no contract was kept and at least one was dropped for the marker, the
                // session is cleared and the marker string is returned in place of a BPU. With no
                // contracts and no flag, login continues with an empty list.
                if (Contrats.Count == 0 & WasLamie)
                {
                    EraseDataInMemory();
                    return "LAMIE";
                }
                IPermissionRestService permissionRestService = DependencyService.Get<IPermissionRestService>();
                Permissions = await permissionRestService.GetPermissionsList(numAdherent);

                IDecompteRestService decompteService = DependencyService.Get<IDecompteRestService>();
                NbRemboursements = await decompteService.RefreshCountDataDecomptesAsync();


                // One refresh runs now, then one every five minutes. The timer stops at the first
                // tick where the token is empty or no person is loaded, as after
                // EraseDataInMemory. Each logIn starts its own timer.
                UpdateIndisponibilites();
                Device.StartTimer(new TimeSpan(0, 5, 0), () =>
                {
                    if (HttpHelper.accessToken == string.Empty || loggedPersonne == null)
                    {
                        return false;
                    }
                    UpdateIndisponibilites();
                    return true;
                });


                // Success returns the BPU; null means refused credentials or a timeout.
                return bpu;
            }
            catch (TimeoutApplicationException)
            {
                // A timeout during the remaining steps logs out and navigates to the login page.
                // Other failures only clear memory and rethrow.
                LogOut();
                return null;
            }
            catch (InvalidOperationException e)
            {
                EraseDataInMemory();
                throw e;
            }
            catch (Exception e)
            {
                EraseDataInMemory();
                throw e;
            }
        }

        private async static void GetSanteClairToken(string login, string password)
        {
            IAppMobileRestService santeClairService = DependencyService.Get<IAppMobileRestService>();
            try
            {
                tokenSanteClair = await santeClairService.GetTokenSanteClair(login, password);
            }
            catch (TimeoutApplicationException)
            {
                // A timeout on the token request logs the user out, even if logIn has already
                // returned successfully.
                LogOut();
            }
            catch (Exception)
            {
                // Any other failure leaves the member without the partner network token.
            }
        }

        /**********************************
         * Efface les donnees de la personne loggee
         * 
         **********************************/
        private static void EraseDataInMemory()
        {
            // identifiantLogin, clientNumberAlmerys, the group flag and NbRemboursements are not
            // reset here. They keep their values until the next logIn overwrites them.
            loggedPersonne = null;
            loggedPersonneCoordonnee = null;
            loggedPersonneCoordonneeBancaire = null;
            tokenSanteClair = null;
            HttpHelper.accessToken = string.Empty;
            if (Contrats != null)
            {
                Contrats.Clear();
                Contrats = null;
            }
            NumAdherent = null;
            Permissions = null;
        }

        /// <summary>
        /// Permet de logOut ou tout sera reinitialiser
        /// </summary>
        public async static void LogOut()
        {
            EraseDataInMemory();
            // Navigates to the shell route login after clearing. Because the method is async void,
            // callers carry on without waiting for the navigation.
            await Shell.Current.GoToAsync("login");

        }




        public static bool UpdateIndisponibilites()
        {
            try
            {
                // A timeout logs out and returns false. Any other failure leaves an empty message
                // list and still returns true.
                IncidentHelper.SetIndisponibilites();
            }
            catch (TimeoutApplicationException)
            {
                LogOut();
                return false;
            }
            catch (Exception )
            {
                IncidentHelper.indisponibilites = new List<string>();

            }
            return true;
        }

    }
}
