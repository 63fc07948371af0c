/*
 * Lists a member's certificates from the v2 API, downloads one as a Base64-encoded PDF, or asks
 * the server to email one to the logged-in member. The email request reads the member's address,
 * civility and surname from UserHelper. It therefore needs a completed UserHelper.logIn first.
 */
using OBVETEC.Entites;
using OBVETEC.Services;
using OBVETEC.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.AttestationRestService))]

namespace OBVETEC.Services.Impl
{
    class AttestationRestService : IAttestationRestService
    {
        public async Task<List<AttestationOE>> GetAttestations(string numAdherent)
        {
            try
            {
                JObject jsonServeur = await HttpHelper.GetAsync(HttpHelper.host + "api/v2/attestations/" + numAdherent);

                List<AttestationOE> listAttestations = new List<AttestationOE>();
                await Task.Run(() =>
                {
                    // Each element of the reply's data array is mapped to AttestationOE. If data
                    // is absent, SelectToken returns null and Select throws, which is rethrown.
                    listAttestations = jsonServeur.SelectToken("data").Select(s => s.ToObject<AttestationOE>()).ToList();
                });

                return listAttestations;
            }
            catch (InvalidOperationException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<string> GetPDFAttestation(string numAdherent, Document document)
        {
            try
            {
                // The path is attestations/{member}/{document code}/generees. The beneficiary's
                // BPU is added as a query value only when the document has one, e.g. ...?bpu=123.
                string restUrl = HttpHelper.host + "api/v2/attestations/" + numAdherent + "/" + document.Code + "/generees";
                if (document.BpuBeneficiaire != null)
                {
                    restUrl += "?bpu=" + document.BpuBeneficiaire;
                }
                byte[] pdf = await HttpHelper.GetByteDocAsync(restUrl);
                string res = null;
                await Task.Run(() =>
                {
                    // The raw bytes are returned as Base64 text, so the caller must decode them to
                    // get the PDF.
                    res = Convert.ToBase64String(pdf);
                });
                return res;
            }
            catch (InvalidOperationException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<bool> SendAttestation(string numAdherent, Document document)
        {
            try
            {
                DestinatairesOE dest = new DestinatairesOE();
                dest.principaux = new List<string>();
                // The only recipient is the address from UserHelper.mailLoggedPersonne. If no
                // personal email is found, null is added.
                dest.principaux.Add(UserHelper.mailLoggedPersonne);
                Dictionary<string, string> valeursGabarit = new Dictionary<string, string>();

                valeursGabarit.Add("document.type", document.Libelle);
                valeursGabarit.Add("document.civilite", UserHelper.loggedPersonne.civilite);
                valeursGabarit.Add("document.nom", UserHelper.loggedPersonne.nom);
                // valeursGabarit fills the server's email template with the document label,
                // civility and surname. The request body is this object serialised to JSON.
                string content = JsonConvert.SerializeObject(new EnvoyerDocumentParEmailParamsOE() { bpu = document.BpuBeneficiaire, destinataires = dest, valeursGabarit = valeursGabarit });

                await HttpHelper.PostAsync(HttpHelper.host + "api/v2/attestations/" + numAdherent + "/" + document.Code + "/envoyerParEmail", content);
                // true only means PostAsync did not throw; the reply content is never read.
                return true;
            }
            catch (InvalidOperationException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
