/*
 * Serves legal documents through three HTTP calls built on HttpHelper.host. One lists the
 * documents available to a member, one downloads a generated document and returns it as Base64
 * text, and one asks the server to email that document to the logged-in user. The list call reads
 * two entries from UserHelper.Permissions, and the email call reads the logged-in person and mail
 * address from UserHelper, so these must be filled before the calls are made. JSON-to-object
 * conversion runs inside Task.Run, off the caller's thread, and every error is rethrown to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBVETEC.Entites;
using OBVETEC.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.DocumentJuridiqueRestService))]

namespace OBVETEC.Services.Impl
{
    class DocumentJuridiqueRestService : IDocumentJuridiqueRestService
    {
        public async Task<List<DocumentJuridiqueDisponible>> GetDocumentsJuridiquesDisponibles(string numAdherent)
        {
            try
            {
                string autorisationAnciennaute = null;
                if (UserHelper.Permissions["statutrirm.sante"] != null)
                {
                    // A literal "+" in a query string is read by servers as a space, so it is
                    // escaped as "%2B"; for example "a+b" is sent as "a%2Bb".
                    autorisationAnciennaute = UserHelper.Permissions["statutrirm.sante"].ToString().Replace("+", "%2B");
                }
                string autorisationARM = null;
                if (UserHelper.Permissions["statutrirm.prev"] != null)
                {
                    autorisationARM = UserHelper.Permissions["statutrirm.prev"].ToString().Replace("+", "%2B");
                }


                JObject data = null;
                // The two values are sent only when both are non-empty; if either is missing, the
                // request carries neither parameter.
                if(!string.IsNullOrEmpty(autorisationARM) && !string.IsNullOrEmpty(autorisationAnciennaute))
                {
                    data = await HttpHelper.GetAsync(string.Concat(HttpHelper.host, "api/v2/attestations/juridiques/", numAdherent, "?statutRiRmSante=", autorisationAnciennaute , "&statutRiRmPrev=", autorisationARM));
                }
                else
                {
                   data = await HttpHelper.GetAsync(string.Concat(HttpHelper.host, "api/v2/attestations/juridiques/", numAdherent));
                }

                List<DocumentJuridiqueDisponible> res = new List<DocumentJuridiqueDisponible>();
                await Task.Run(() =>
                {
                    // Each element of the "data" array becomes one DocumentJuridiqueDisponible, in
                    // server order; a response without "data" makes Select throw, and the catch
                    // blocks pass that exception on.
                    res = data.SelectToken("data")
                        .Select(s =>
                        {
                            return s.ToObject<DocumentJuridiqueDisponible>();
                        }).ToList();
                });
                return res;
            }
            catch (InvalidOperationException ex) {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<string> GetPDFDocumentJuridique(string typeDocument, string nomDocument)
        {
            try
            {
                byte[] data = await HttpHelper.GetByteDocAsync(string.Concat(HttpHelper.host, "api/v2/attestations/juridiques/", typeDocument, "/", nomDocument, "/generees"));
                string res = null;
                await Task.Run(() =>
                {
                    // Base64 turns every 3 bytes into 4 characters, so a 300-byte PDF comes back
                    // as a 400-character string; an empty array gives an empty string.
                    res = Convert.ToBase64String(data);
                });
                return res;
            }
            catch (InvalidOperationException ex) {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<bool> SendDocumentJuridique(string typeDocument, string nomDocument)
        {
            try
            {
                var destinataires = new DestinatairesOE
                {
                    principaux = new List<string>()
                };
                // The logged-in user's address is the only principal recipient of the email.
                destinataires.principaux.Add(UserHelper.mailLoggedPersonne);
                var valeursGabarit = new Dictionary<string, string>
                {
                    { "document.type", "Document juridique" },
                    { "document.civilite", UserHelper.loggedPersonne.civilite },
                    { "document.nom", UserHelper.loggedPersonne.nom }
                };
                var envoyerDocumentParEmailParamsOE = new EnvoyerDocumentParEmailParamsOE
                {
                    destinataires = destinataires,
                    valeursGabarit = valeursGabarit
                };
                string json = JsonConvert.SerializeObject(envoyerDocumentParEmailParamsOE);
                await HttpHelper.PostAsync(string.Concat(HttpHelper.host, "api/v2/attestations/juridiques/", typeDocument, "/", nomDocument, "/envoyerParEmail"), json);
                // The POST response is not read: the method returns true once the call completes,
                // and failures surface only as exceptions, never as false.
                return true;
            }
            catch (InvalidOperationException ex) {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
