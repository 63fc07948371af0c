/*
 * Fetches a person's bank details by bpu through the coordonnée-bancaire endpoint and maps each
 * element of the response's data array to a CoordonneeBancaire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBVETEC.Entites.CoordonneeBancaire;
using OBVETEC.Tools;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.CoordonneeBancaireRestService))]

namespace OBVETEC.Services.Impl
{
    public class CoordonneeBancaireRestService : ICoordonneeBancaireRestService
    {
        public async Task<List<CoordonneeBancaire>> GetCoordonneesBancaireByBpuPersonne(String bpuPersonne)
        {


            try
            {
                // The filter is the criteres expression refCoordonneeBancaire.bpuPersonne='value',
                // with the bpu inserted between single quotes as given.
                JObject jsonRes = await HttpHelper.GetAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_COORDONNEE_BANCAIRE + "/?" + APIConstantes.QUERY_PARAM_CRITERES + "=" + "refCoordonneeBancaire.bpuPersonne='" + bpuPersonne + "'");


                List<CoordonneeBancaire> CoordonneeBancaireList = new List<CoordonneeBancaire>();
                // Mapping runs on a pool thread through Task.Run, and the await ensures the list
                // is filled before it is returned.
                await Task.Run(() =>
                {
                    JToken JsonCoordonneeBancaireList = jsonRes.SelectToken("data");
                    // A response without data yields an empty list, not null or an exception.
                    if (JsonCoordonneeBancaireList != null)
                    {
                        CoordonneeBancaireList = JsonCoordonneeBancaireList.Select(s => s.ToObject<CoordonneeBancaire>()).ToList();
                    }

                });
                return CoordonneeBancaireList;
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
