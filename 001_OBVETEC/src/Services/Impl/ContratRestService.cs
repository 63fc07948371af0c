/*
 * Reads an adherent's contract data from the REST API: contracts, third-party-payment cards as
 * JSON or PDF, a sponsorship code, an affinity group and a prevention URL, and posts a request to
 * e-mail the card PDF. Each method builds its URL from APIConstantes plus values passed in or held
 * in UserHelper, such as the client number and login identifier, calls HttpHelper and maps the
 * JSON onto entities. GetCarteTPByNumAdherent also post-processes the cards, looking up a display
 * label for every detail column through TranslateExtension and stripping null and empty closing
 * lines. GetCodeParrainageByBpuAdherent returns null on failure; the other methods pass errors to
 * the caller.
 */
using OBVETEC.Entites;
using OBVETEC.Entites.CarteTP;
using OBVETEC.Entites.Contrat;
using OBVETEC.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.ContratRestService))]

namespace OBVETEC.Services.Impl
{
    public class ContratRestService : IContratRestService
    {
        public async Task<List<Contrat>> GetContratsByNumAdherent(String numAdherent)
        {

            try
            {

                // The filter is a criteres expression, numAdherent='value', with the value
                // inserted between single quotes as given.
                JObject jsonRes = await HttpHelper.GetAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_CONTRATS + "?" + APIConstantes.QUERY_PARAM_CRITERES + "=numAdherent='" + numAdherent + "'");

                List<Contrat> ContractList = new List<Contrat>();
                await Task.Run(() =>
                {
                    // A missing data token makes Select throw here, whereas
                    // GetCarteTPByNumAdherent checks for it first.
                    ContractList = jsonRes.SelectToken("data").Select(s => s.ToObject<Contrat>()).ToList();

                });


                return ContractList;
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

        public async Task<List<CarteTP>> GetCarteTPByNumAdherent(String numAdherent)
        {
            try
            {
                // The card request needs both the client number held by UserHelper and the
                // adherent number.
                JObject jsonRes = await HttpHelper.GetAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_CARTESTP 
                                                        + "?" + APIConstantes.QUERY_PARAM_CLIENT_NUMBER + "=" 
                                                        + UserHelper.ClientNumberAlmerys + "&"
                                                        + APIConstantes.QUERY_PARAM_NUMERO_ADHERENT + "=" + numAdherent);

                List<CarteTP> carteTPeList = new List<CarteTP>();
                await Task.Run(() =>
                {
                    // Without data the list stays empty, so the label pass below does nothing and
                    // the caller gets an empty list.
                    if (jsonRes.SelectToken("data")!=null)
                    {
                        carteTPeList = jsonRes.SelectToken("data").Select(s => s.ToObject<CarteTP>()).ToList();
                    }
                });

                // One TranslateExtension and one regex serve every column; the regex keeps only
                // ASCII letters, digits and apostrophes, so a column named "Part RO" is looked up
                // under DetailRemboursementTPOE_code_PartRO.
                TranslateExtension extension = new TranslateExtension();
                Regex rgx = new Regex("[^A-Za-z0-9']");
                foreach (CarteTP carte in carteTPeList)
                {
                    if (carte.details!=null)
                    {
                        foreach (DetailCarteTP detail in carte.details)
                        {
                            if (detail.colonnes != null)
                            {
                                foreach (ColonneDetailCarteTP colonne in detail.colonnes)
                                {
                                    try
                                    {
                                        extension.Text = "DetailRemboursementTPOE_code_" + rgx.Replace(colonne.nom, "");
                                        colonne.libelle = extension.ProvideValue(null).ToString();
                                        // A result equal to the lookup key counts as untranslated,
                                        // so the column keeps its raw name as label.
                                        if (colonne.libelle==null || extension.Text.Equals(colonne.libelle))
                                        {
                                            colonne.libelle = colonne.nom;
                                        }
                                    }
                                    catch(Exception ex)
                                    {
                                        // Any failure in the lookup, such as a null colonne.nom
                                        // reaching Regex.Replace, keeps the raw name as label
                                        // instead of aborting the whole card list.
                                        colonne.libelle = colonne.nom;
                                    }
                                }
                            }
                        }
                        // A null and an empty closing line are removed before display; each Remove
                        // call takes out at most one matching entry.
                        if (carte.entete!=null && carte.entete.HasLignesFinEdition)
                        {
                            carte.entete.lignesFinEdition.Remove(null);
                            carte.entete.lignesFinEdition.Remove("");
                        }
                    }
                }

                return carteTPeList;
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

        public async Task<byte[]> GetCarteTPPDFByNumAdherent(String numAdherent)
        {
            try
            {
                String uri = APIConstantes.URL_BASE_API + APIConstantes.URL_CARTESTP_PDF
                                                        + "?" + APIConstantes.QUERY_PARAM_NUMERO_ADHERENT + "=" + numAdherent
                                                        + "&" + APIConstantes.QUERY_PARAM_CLIENT_NUMBER + "=" + UserHelper.ClientNumberAlmerys;
                // Asks for application/pdf and returns the response body as a byte array.
                var response = await HttpHelper.GetHttpResponseMessageAsync(uri, "application/pdf");

                return await response.Content.ReadAsByteArrayAsync();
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

        public async Task<bool> SendCarteTiersPayantPDFAsync(String numAdherent, String bpu, String persId, String email)
        {
            try
            {
                // The parameters go as a dictionary, so this uses the PostAsync form that takes
                // key/value pairs; the client number always comes from UserHelper.
                Dictionary<string, string> param = new Dictionary<string, string>(){
                    {"emailDestinataire", email },
                    {"numAdherent", numAdherent },
                    {"persId", persId },
                    {"bpu", bpu },
                    {"clientNumber", UserHelper.ClientNumberAlmerys}
                };

                await HttpHelper.PostAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_CARTESTP_SENDMAIL, param);

                // True means only that the post did not throw.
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

        /// <summary>
        /// Récupère le code de parrainage à partir du bpu de l'adhérent
        /// </summary>
        public async Task<string> GetCodeParrainageByBpuAdherent(String bpuAdherent)
        {
            try
            {
                // The adherent's bpu is the last path segment of the sponsorship URL.
                JObject json = await HttpHelper.GetAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_PARRAIN + "/" + bpuAdherent);

                string code = null;
                await Task.Run(() =>
                {
                    try
                    {
                        // If code is absent, ToString on the null token throws and the empty catch
                        // leaves code null; a value containing "HTTP" is likewise treated as no
                        // code.
                        code = json.SelectToken("code").ToString();
                        if (code != null && code.Contains("HTTP"))
                        {
                            code = null;
                        }
                    }
                    catch (Exception ex)
                    {

                    }
                });

                return code;
            }
            catch (Exception ex)
            {
                // Any failure, including the request itself, yields null, so callers get no code
                // instead of an exception.
                return null;
            }
        }

        public async Task<GroupeAffinitaireOE> GetGroupeAffinitaire(string numeroAffiliation, string numeroAdherent)
        {
            try
            {
                String uri = APIConstantes.URL_BASE_API + APIConstantes.URL_GROUPE_AFFINITAIRE;
                uri += "?refAdherent="+ numeroAdherent;
                // numeroContrat is added only for a non-null affiliation other than "GS"; with
                // "GS" or null the group is looked up by adherent reference alone.
                if (numeroAffiliation!=null && !"GS".Equals(numeroAffiliation))
                {
                    uri += "&numeroContrat=" + numeroAffiliation;
                }

                JObject jsonRes = await HttpHelper.GetAsync(uri);

                GroupeAffinitaireOE groupeAffinitaire = null;
                await Task.Run(() => {
                    // The whole response object, not a data array, is mapped onto
                    // GroupeAffinitaireOE.
                    groupeAffinitaire = jsonRes.ToObject<GroupeAffinitaireOE>();
                });

                
                return groupeAffinitaire;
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

        public async Task<string> GetUrlPreventionPlurielle()
        {
            try
            {
                JObject jsonRes = await HttpHelper.GetAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_PP + "?" + APIConstantes.QUERY_PARAM_PFL_USERLOGIN + "=" + UserHelper.IdentifiantLogin);


                string urlpp = null;
                await Task.Run(() =>
                {
                    // The URL is the value of the response's first property, whatever its name:
                    // {"url":"x"} gives x. An empty object makes First null and throws.
                    urlpp = jsonRes.First.First.ToString();

                });

                return urlpp;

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
