/*
 * Reads two lists for a member from the decompte endpoint: disbursements, and DocumentGED entries
 * from its "/pdf" variant. Each response holds its items under "data". Disbursements come back
 * newest first, while the documents keep the server's order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBVETEC.Entites.Sinistre;
using OBVETEC.Tools;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using OBVETEC.Entites.DocumentGED;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.SinistreRestService))]

namespace OBVETEC.Services.Impl
{
    class SinistreRestService : ISinistreRestService
    {
        /**
        * @param numAdherent:the number of the adherent where we ant to take the informations
        * @return an list of the entities Decaissements
        */
        public async Task<List<Decaissement>> GetDecaissementsAsync(string numAdherent)
        {
            JObject data;
            try
            {
                data = await HttpHelper.GetAsync(HttpHelper.host + "api/v1/prevoyance/decompte/" + numAdherent);
                List<Decaissement> res = new List<Decaissement>();
                await Task.Run(() =>
                {
                    // A response without "data" makes Select throw, and the exception reaches the
                    // caller.
                    res = data.SelectToken("data").Select(s =>
                    {
                        return s.ToObject<Decaissement>();
                    }).ToList();
                });
                if (res != null)
                {
                    // Multiplying CompareTo by -1 reverses the order, so a later dateDecaissement
                    // comes before an earlier one. List.Sort is not stable, so entries with equal
                    // dates may end up in any order.
                    res.Sort(delegate (Decaissement p1, Decaissement p2) {
                        return -1 * p1.dateDecaissement.CompareTo(p2.dateDecaissement);
                    });
                }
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

        public async Task<List<DocumentGED>> GetDecomptesPrevoyance(string numAdherent)
        {
            JObject data;
            try
            {
                // Uses the same path as the disbursement call with "/pdf" added; the entries are
                // converted to DocumentGED and left unsorted.
                data = await HttpHelper.GetAsync(HttpHelper.host + "api/v1/prevoyance/decompte/" + numAdherent + "/pdf");
                List<DocumentGED> res = new List<DocumentGED>();
                await Task.Run(() =>
                {
                    res = data.SelectToken("data").Select(s =>
                    {
                        return s.ToObject<DocumentGED>();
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
    }
}
