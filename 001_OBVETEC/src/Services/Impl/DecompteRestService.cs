/*
 * Retrieves health reimbursement statements for the adherent number held in UserHelper, either
 * page by page or by processing-date range, reads the total count from a response header, and
 * requests statement PDFs as Base64 text or by e-mail. In the GS case raw Decompte records are
 * converted one by one through DecompteGSToDecompteSanteAsync, which sums amounts and builds one
 * ActeMedical per detail line. Otherwise the server returns DecompteSante directly and only the
 * medical acts are re-sorted by invoice line number. The date-range, e-mail and PDF methods do not
 * branch on the back end.
 */
using OBVETEC.Entites.Decompte;
using OBVETEC.Tools;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using OBVETEC.Entites;
using OBVETEC.Entites.Personne;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.DecompteRestService))]

namespace OBVETEC.Services.Impl
{
    /// <summary>
    /// Loads reimbursement statements and their count from one of two back ends, chosen by
    /// UserHelper.IsGrasSavoye().
    /// </summary>
    class DecompteRestService : IDecompteRestService
    {
        /// <summary>
        /// min and max are optional paging bounds appended after the sort as extra query pairs;
        /// with both null no bounds are sent. For example, min 0 and max 20 append
        /// QUERY_PARAM_MIN=0 and QUERY_PARAM_MAX=20, each preceded by &amp;.
        /// </summary>
        public async Task<List<DecompteSante>> RefreshDataDecomptesAsync(int? min, int? max)
        {
            try
            {
                string param = "";
                if (min != null)
                {
                    param += "&" + APIConstantes.QUERY_PARAM_MIN + "=" + min.ToString();
                }

                if (max != null)
                {
                    param += "&" + APIConstantes.QUERY_PARAM_MAX + "=" + max.ToString();
                }

                JObject json = null;
                List<DecompteSante> list = new List<DecompteSante>();


                // The GS branch filters on QUERY_PARAM_NUM_ADHERENT and sorts by
                // QUERY_PARAM_NUMDECOMPTE descending; the other filters on numContrat and sorts by
                // QUERY_PARAM_NUMSFACTURE descending. Both use UserHelper.numAdherent as the
                // value.
                if (UserHelper.IsGrasSavoye())
                {
                    json = await HttpHelper.GetAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_DECOMPTES_GS
                                                                                + "?" + APIConstantes.QUERY_PARAM_CRITERES + "=" + APIConstantes.QUERY_PARAM_NUM_ADHERENT + "='" + UserHelper.numAdherent
                                                                                + "'&" + APIConstantes.QUERY_PARAM_TRI + "=" + APIConstantes.QUERY_PARAM_NUMDECOMPTE +" desc"
                                                                                + param);

                    // In this branch the statements come from the GS endpoint and are converted
                    // one by one; list is filled inside the lambda.
                    await Task.Run(async () =>
                    {
                        // Task.Run unwraps the async lambda, so the enclosing await waits for
                        // every conversion below to finish before list is returned.
                        List<Decompte> result = null;
                        JToken gsContent = json.SelectToken("data");

                        // A GS response without data leaves list empty.
                        if (gsContent==null)
                        {
                            result = new List<Decompte>();
                        }
                        else
                        {
                            result = gsContent.Select(s => s.ToObject<Decompte>()).ToList();

                            foreach (Decompte item in result)
                            {
                                // Passing false means no beneficiary first names are loaded and no
                                // person lookups are made; statements are added in the order the
                                // server sorted them.
                                DecompteSante dc = await DecompteGSToDecompteSanteAsync(item, false);
                                list.Add(dc);
                            }
                        }


                        return result;
                    });
                }
                else
                {
                    json = await HttpHelper.GetAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_DECOMPTE
                                                         + "?" + APIConstantes.QUERY_PARAM_CRITERES + "=numContrat='" + UserHelper.numAdherent
                                                         + "'&" + APIConstantes.QUERY_PARAM_TRI + "=" + APIConstantes.QUERY_PARAM_NUMSFACTURE + " desc"
                                                         + param);
                    await Task.Run(() =>
                    {
                        // Here list is replaced outright; without data it becomes a new empty
                        // list.
                        JToken decomptesContent = json.SelectToken("data");
                        if (decomptesContent == null)
                        {
                            list = new List<DecompteSante>();
                            return;
                        }
                        list = decomptesContent.Select(s => s.ToObject<DecompteSante>()).ToList();


                        if (list != null)
                        {
                            foreach (DecompteSante decompte in list)
                            {
                                if (decompte.actesMedicaux != null)
                                {
                                    // Acts are ordered by numLigneFacture passed through
                                    // Convert.ToInt32, so numeric order holds for text values too:
                                    // "10", "2", "1" sort to 1, 2, 10. A value that cannot be
                                    // converted makes the whole call throw.
                                    decompte.actesMedicaux = decompte.actesMedicaux.OrderBy(
                                                            acte => Convert.ToInt32(acte.numLigneFacture)).ToList();
                                }
                            }
                        }
                    });
                }

                return list;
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
        /// Only one record is requested, min 0 and max 1; the total comes from the X-Total-Count
        /// response header, not from the body.
        /// </summary>
        public async Task<int> RefreshCountDataDecomptesAsync()
        {
            try
            {
                string res = null;
                HttpResponseMessage response = null;
                if (UserHelper.IsGrasSavoye())
                {
                    response = await HttpHelper.GetHttpResponseMessageAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_DECOMPTES_GS
                                                                  + "?" + APIConstantes.QUERY_PARAM_CRITERES + "=" + APIConstantes.QUERY_PARAM_NUM_ADHERENT + "='" + UserHelper.numAdherent
                                                                  + "'&" + APIConstantes.QUERY_PARAM_MIN + "=" + 0
                                                                  + "&" + APIConstantes.QUERY_PARAM_MAX + "=" + 1, null);
                }
                else
                {
                    response = await HttpHelper.GetHttpResponseMessageAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_DECOMPTE
                                                                 + "?" + APIConstantes.QUERY_PARAM_CRITERES + "=numContrat='" + UserHelper.numAdherent
                                                                 + "'&" + APIConstantes.QUERY_PARAM_MIN + "=" + 0
                                                                 + "&" + APIConstantes.QUERY_PARAM_MAX + "=" + 1, null);
                }

                // With no response or no headers the count is 0.
                if (response == null || response.Headers == null)
                {
                    res = "0";
                }
                else
                {
                    // Header names are compared ignoring case and the first value of X-Total-Count
                    // is kept.
                    foreach (var header in response.Headers)
                    {
                        if ("X-Total-Count".Equals(header.Key, StringComparison.OrdinalIgnoreCase))
                        {
                            if (header.Value != null && header.Value.Count() > 0)
                            {
                                res = header.Value.First();
                            }
                        }
                    }
                }

                // If the header was absent res is still null, and Convert.ToInt32(null) returns 0,
                // so a missing header also counts as zero; a non-numeric value throws.
                return Convert.ToInt32(res);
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
        public async Task<List<DecompteSante>> RefreshDataDecomptebyDateAsync(DateTime dateDebut, DateTime dateFin)
        {
            try
            {
                {
                    string param = string.Empty;
                    // The criteres expression takes the shape dateTraitement>=dd/MM/yyyy and
                    // dateTraitement<=dd/MM/yyyy and numContrat='value', so both dates are
                    // inclusive bounds on the processing date.
                    param = "criteres=" + string.Format("dateTraitement>={0} and dateTraitement<={1}", dateDebut.ToString("dd/MM/yyyy"), dateFin.ToString("dd/MM/yyyy"));
                    param += string.Format(" and numContrat='{0}'", UserHelper.numAdherent);
                    var json = await HttpHelper.GetAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_DECOMPTE + "?" + param);

                    List<DecompteSante> List = new List<DecompteSante>();
                    // Unlike the other list methods, a response without data returns null here
                    // rather than an empty list, so callers must check for null.
                    if (json.SelectToken("data") != null)
                    {
                        List = null;
                        await Task.Run(() =>
                        {
                            List = json.SelectToken("data").Select(s => s.ToObject<DecompteSante>()).ToList();
                        });
                        return List;
                    }

                    return null;

                }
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
        /// Sends a pdf to the specified email address
        /// </summary>
        public async Task<bool> SendRelevePDFAsync(string numAdherent, string numContrat, string bpu, string persId, DateTime dateDebut, DateTime dateFin, string numFacture,
                                                    string email)
        {
            try
            {

                // Criteria are key=value pairs joined by semicolons. With a numFacture the invoice
                // selects the document and the dates are not sent; otherwise both dates go as
                // dd-MM-yyyy. Adherent A1, contract C1 and invoice F9 give
                // Ref_Adherent=A1;Numero_Affiliation=C1;Num_Facture=F9.
                string criteres = "Ref_Adherent=" + numAdherent
                                   + ";Numero_Affiliation=" + numContrat;

                if (numFacture != null)
                {
                    criteres += ";Num_Facture=" + numFacture;
                }
                else
                {
                    criteres += ";Date_Debut_Paiement=" + string.Format("{0:dd-MM-yyyy}", dateDebut)
                             + ";Date_Fin_Paiement=" + string.Format("{0:dd-MM-yyyy}", dateFin);
                }



                // nomMutuelle and nomDocument are fixed literals; the pairs are posted as form
                // values, and true means only that the post did not throw.
                Dictionary<string, string> param = new Dictionary<string, string>{
                { "emailDestinataire", email},
            { "nomMutuelle", "MELRONO"},
            { "nomDocument", "DECOMPTE"},
            { "criteres", criteres},
            { "bpu", bpu},
            };

                await HttpHelper.PostAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_GED_DOCUMENTS_ENVOYER_PAR_EMAIL, param);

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
        /// Maps a GS statement onto the common DecompteSante shape: numDecompte serves as both
        /// idDecompte and numFacture, and the totals are summed over the detail lines. With
        /// loadInfoBeneficiaire set, a map from rank to first name is first built by calling
        /// consulterPersonne for the beneficiaries of every guarantee in UserHelper.Contrat, so
        /// that contract must be loaded.
        /// </summary>
        private async Task<DecompteSante> DecompteGSToDecompteSanteAsync(Decompte decompteOE, bool loadInfoBeneficiaire)
        {
            DecompteSante decompteSanteOE = new DecompteSante();
            List<ActeMedical> actes = new List<ActeMedical>();

            double montant = 0;
            double montantTotalReel = 0;

            decompteSanteOE.dateDecompte = decompteOE.dtPaiement;
            decompteSanteOE.idDecompte = decompteOE.numDecompte;
            decompteSanteOE.numFacture = decompteOE.numDecompte;
            decompteSanteOE.numContrat = decompteOE.numContrat;

            Dictionary<string, string> rangAdherentPrenom = new Dictionary<string, string>();
            if (loadInfoBeneficiaire)
            {
                foreach (OBVETEC.Entites.Contrat.Garantie g in UserHelper.Contrat.garanties)
                {
                    if (g.beneficiaires != null)
                    {
                        IPersonneRestService servicePersonne = DependencyService.Get<IPersonneRestService>();
                        foreach (OBVETEC.Entites.Contrat.Beneficiaire beneficiaire in g.beneficiaires)
                        {
                            if (!rangAdherentPrenom.ContainsKey(beneficiaire.rangAdherent))
                            {
                                try
                                {
                                    Personne personne = await servicePersonne.consulterPersonne(beneficiaire.bpuPersonne);
                                    string num = beneficiaire.rangAdherent;
                                    // Single-digit ranks are stored zero-padded, so rank "1" is
                                    // keyed "01"; the lookup below uses detail.rangAdherent as
                                    // sent, which has to match that two-digit form.
                                    if (num.Length == 1)
                                    {
                                        num = "0" + num;
                                    }

                                    rangAdherentPrenom.Add(num, personne.prenom);
                                }
                                catch (OBVETEC.Entites.Exceptions.TimeoutApplicationException te)
                                {
                                    // A timeout while loading a person logs the user out and
                                    // returns null in place of a statement; other exceptions are
                                    // not caught here.
                                    UserHelper.LogOut();
                                    return null;
                                }
                            }
                        }

                    }

                }

            }

            if (decompteOE.detailDecomptes != null)
            {
                foreach (DetailDecompteOE detail in decompteOE.detailDecomptes)
                {
                    // montant accumulates montantRC and montantTotalReel accumulates depenseReelle
                    // over all detail lines, starting from zero, so a statement without details
                    // totals 0.
                    montant += detail.montantRC;
                    montantTotalReel += detail.depenseReelle;
                    // Amounts are turned into strings with Convert.ToString; the remaining charge
                    // is depenseReelle minus montantRO minus montantRC, for example 50 - 30 - 15 =
                    // 5.
                    ActeMedical acte = new ActeMedical()
                    {
                        idAdherent = detail.numAdherent,
                        rgNaissance = detail.rangAdherent,
                        libelleActe = detail.description,
                        montantRemboursementRC = Convert.ToString(detail.montantRC),
                        montantRemboursementRO = Convert.ToString(detail.montantRO),
                        montantResteACharge = Convert.ToString(detail.depenseReelle - detail.montantRO - detail.montantRC),
                        dateSoin1 = detail.dtDebSoin

                    };
                    if (loadInfoBeneficiaire)
                    {
                        // The indexer throws KeyNotFoundException when a line's rank is not in the
                        // map.
                        acte.prenomBeneficiaire = rangAdherentPrenom[detail.rangAdherent];
                    }
                    actes.Add(acte);
                }
            }
            decompteSanteOE.actesMedicaux = actes;
            // Totals are formatted with double.ToString, with no fixed number of decimals: lines
            // of 12.5 and 7.5 give "20".
            decompteSanteOE.montantTotalRemboursementRC = montant.ToString();
            decompteSanteOE.montantTotalDepenseReelle = montantTotalReel.ToString();
            return decompteSanteOE;
        }

        /// <summary>
        /// Sends the same criteria as SendRelevePDFAsync for a date range, but with %3B, the
        /// URL-encoded semicolon, between pairs, and fixed nomMutuelle and nomDocument values.
        /// </summary>
        public async Task<String> GetBase64PDFAsync(string numAdherent, string numContrat, DateTime dateDebut, DateTime dateFin)
        {
            try
            {
                JObject result = await HttpHelper.GetAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_GED_DOCUMENTS_GENERES
                                                            + "?" + AppConstantes.QUERY_PARAM_NOM_MUTUELLE + "=" + "MELRONO" 
                                                            + "&" + AppConstantes.QUERY_PARAM_NOM_DOCUMENT + "=DECOMPTE"
                                                            + "&" + AppConstantes.QUERY_PARAM_CRITERES + "=" 
                                                                + AppConstantes.QUERY_ALMERYS_CRITERES_Ref_Adherent + "=" + numAdherent
                                                                + "%3B" + AppConstantes.QUERY_ALMERYS_CRITERES_Numero_Affiliation + "=" + numContrat
                                                                + "%3B" + AppConstantes.QUERY_ALMERYS_CRITERES_Date_Debut_Paiement + "=" + string.Format("{0:dd-MM-yyyy}", dateDebut)
                                                                + "%3B" + AppConstantes.QUERY_ALMERYS_CRITERES_Date_Fin_Paiement + "=" + string.Format("{0:dd-MM-yyyy}", dateFin));

                string document = null;
                await Task.Run(() =>
                {
                    // The generated document is read as text from the response's document field;
                    // if that field is absent, ToString on the null token throws and the catch
                    // passes it on.
                    document = result.SelectToken("document").ToString();
                });


                return document;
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
