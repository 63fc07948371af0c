/*
 * Looks up one person by bpu identifier and returns the first match from the response's "data"
 * array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBVETEC.Entites.Personne;
using OBVETEC.Tools;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.PersonneRestService))]

namespace OBVETEC.Services.Impl
{
    class PersonneRestService : IPersonneRestService
    {
        /**
        * @param string bpu:theidentifiant of the person to consult
        * @return the composed entities Personne async
        */
        public async Task<Personne> consulterPersonne(string bpu)
        {
            JObject data;
            try
            {
                // bpu is appended to the query as given, with typeRecherche fixed to a search by
                // that identifier.
                data = await HttpHelper.GetAsync(HttpHelper.host + "api/v3/personnes?bpu=" + bpu + "&typeRecherche=RECHERCHE_PAR_BPU");
                List<Personne> res = null;
                await Task.Run(() =>
                {
                    res = data.SelectToken("data").Select(s =>
                    {
                        return s.ToObject<Personne>();
                    }).ToList();
                });
                // Only the first entry is kept; an empty "data" array makes First throw
                // InvalidOperationException, which the first catch block passes on to the caller.
                return res.First();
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
