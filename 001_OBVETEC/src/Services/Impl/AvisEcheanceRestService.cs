/*
 * Fetches payment-notice documents through the GED document API, downloads one as Base64, and asks
 * the server to e-mail one; the assembly attribute registers the class with the Xamarin.Forms
 * DependencyService. GetAvisEcheance lists document metadata for an adherent number, and
 * GetPDFAvisEcheance fetches one document's bytes by id. SendAvisEcheance mails a document to the
 * logged-in user. All three build URLs from APIConstantes and call HttpHelper. SendAvisEcheance
 * reads the logged-in person and e-mail from UserHelper, so it needs a completed login.
 */
using OBVETEC.Entites;
using OBVETEC.Entites.DocumentGED;
using OBVETEC.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.AvisEcheanceRestService))]

namespace OBVETEC.Services.Impl
{
    class AvisEcheanceRestService : IAvisEcheanceRestService
    {
        public async Task<List<DocumentGED>> GetAvisEcheance(String numAdherent)
        {
            try
            {
                // The code filter carries both document codes joined by %2C, the URL-encoded
                // comma, so one request returns both kinds; numAdherent is appended as given.
                JObject jsonRes = await HttpHelper.GetAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_GED_DOCUMENT + "?" + APIConstantes.QUERY_PARAM_GED_CODEPIECE + "="
                                                                    + APIConstantes.QUERY_PARAM_VALUE_DOCTYPE_AVIS_ECHEANCE + "%2C" + APIConstantes.QUERY_PARAM_VALUE_DOCTYPE_APPELCOT + "&"
                                                                    + APIConstantes.QUERY_PARAM_GED_NUMADHERENT + "=" + numAdherent);


                List<DocumentGED> avisEcheance = new List<DocumentGED>();
                await Task.Run(() =>
                {
                    // Each element of the response's data array becomes one DocumentGED; if data
                    // is missing, SelectToken returns null and Select throws, and the catch blocks
                    // pass that on.
                    avisEcheance = jsonRes.SelectToken("data").Select(s => s.ToObject<DocumentGED>()).ToList();
                });


                return avisEcheance;
            }
            catch (System.InvalidOperationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<string> GetPDFAvisEcheance(string idDocument)
        {
            try
            {
                byte[] saveData = await HttpHelper.GetByteDocAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_GED_DOCUMENT_ID + idDocument);


                string doc = null;
                await Task.Run(() =>
                {
                    // The whole payload becomes one Base64 string, four characters for every three
                    // bytes, which the caller can decode back to the PDF.
                    doc = Convert.ToBase64String(saveData);

                });

                return doc;
            }
            catch (System.InvalidOperationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public async Task<Boolean> SendAvisEcheance(Entites.Document document)
        {
            try
            {
                // The only recipient is the logged-in user's address taken from UserHelper.
                DestinatairesOE desti = new DestinatairesOE();
                desti.principaux = new List<String>();
                desti.principaux.Add(UserHelper.mailLoggedPersonne);

                // Template values are keyed document.type, document.civilite and document.nom,
                // filled from the document label and UserHelper.loggedPersonne, which must be set
                // here.
                Dictionary<String, String> valeursGabarit = new Dictionary<string, string>();
                valeursGabarit.Add("document.type", document.Libelle);
                valeursGabarit.Add("document.civilite", UserHelper.loggedPersonne.civilite);
                valeursGabarit.Add("document.nom", UserHelper.loggedPersonne.nom);

                EnvoyerDocumentParEmailParamsOE envoyerDocumentParEmailParamsOE = new EnvoyerDocumentParEmailParamsOE();
                envoyerDocumentParEmailParamsOE.bpu = document.BpuBeneficiaire;
                envoyerDocumentParEmailParamsOE.destinataires = desti;
                envoyerDocumentParEmailParamsOE.valeursGabarit = valeursGabarit;
                // A subject is assigned only for payment notices; for other documents objet is
                // left as constructed.
                if (document.IsAvisEcheance)
                {
                    envoyerDocumentParEmailParamsOE.objet = "MELRONO - " + document.Libelle;
                }

                String content = JsonConvert.SerializeObject(envoyerDocumentParEmailParamsOE);

                // The document code goes into the path; the response is not read, so true means
                // only that PostAsync returned without throwing.
                await HttpHelper.PostAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_GED_DOCUMENT + "/" + document.Code + APIConstantes.URL_GED_DOCUMENTS_DOCUMENT_ENVOYER_PAR_EMAIL, content);

                return true;
            }
            catch (System.InvalidOperationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
