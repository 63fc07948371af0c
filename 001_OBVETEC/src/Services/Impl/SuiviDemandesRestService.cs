/*
 * Fetches the requests filed by one member, reading each element of the response's "data" array as
 * a Demande.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OBVETEC.Entites.Suivi;
using OBVETEC.Tools;
using Newtonsoft.Json.Linq;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.SuiviDemandesRestService))]

namespace OBVETEC.Services.Impl
{
    class SuiviDemandesRestService : ISuiviDemandesRestService
    {
        public async Task <List < Demande >> GetDemandesByNumAdherent(string numAdherent)
        {
            JObject data;
            try
            {
                // The member number goes into the numeroAdherent query parameter, appended as
                // given.
                data = await HttpHelper.GetAsync(HttpHelper.host + "api/v2/echange/suivi?numeroAdherent=" + numAdherent);
                List<Demande> res = new List<Demande>();
                await Task.Run(() =>
                {
                    // Items keep the server's order; a response without "data" makes Select throw,
                    // and the exception is passed on to the caller.
                    res = data.SelectToken("data").Select(s =>
                    {
                        return s.ToObject<Demande>();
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
