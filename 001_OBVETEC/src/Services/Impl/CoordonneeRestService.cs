/*
 * Reads and saves a person's contact details through the coordonnée endpoint.
 * GetCoordonneesByBpuPersonneCriteres maps the data array of a criteres query onto Coordonnee
 * objects. SaveCoordonnee and SaveAdressePostale serialize a Coordonnee without its null
 * properties and post it to two different sub-paths. Both save methods hand back the object they
 * were given rather than one read from the server, and SaveAdressePostale returns null when the
 * response reports an error.
 */
using OBVETEC.Entites;
using OBVETEC.Entites.Personne;
using OBVETEC.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using OBVETEC.Entites.Coordonnee;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.CoordonneeRestService))]

namespace OBVETEC.Services.Impl
{
    public class CoordonneeRestService : ICoordonneeRestService
    {
        public async Task<List<Coordonnee>> GetCoordonneesByBpuPersonneCriteres(String bpuPersonne)
        {
            try
            {
                // The bpu is placed between single quotes in refCoordonnee.bpu='value'.
                JObject jsonRes = await HttpHelper.GetAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_COORDONNEE + "?" + APIConstantes.QUERY_PARAM_CRITERES + "=" + "refCoordonnee.bpu='" + bpuPersonne + "'");


                List<Coordonnee> CoordonneeList = new List<Coordonnee>();
                await Task.Run(() =>
                {
                    JToken JsonCoordonneeList = jsonRes.SelectToken("data");
                    // A response without data yields an empty list.
                    if (JsonCoordonneeList != null)
                    {
                        CoordonneeList = JsonCoordonneeList.Select(s => s.ToObject<Coordonnee>()).ToList();
                    }

                });
                return CoordonneeList;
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

        public async Task<Coordonnee> SaveCoordonnee(Coordonnee coordonnee)
        {
            try
            {
                // NullValueHandling.Ignore omits null properties from the JSON, so fields left
                // unset are not sent at all.
                var serializerSettings = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                };
                String content = JsonConvert.SerializeObject(coordonnee, serializerSettings);
                // The response is not read; the same instance is returned once the post completes.
                await HttpHelper.PostAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_COORDONNEE + "/" + APIConstantes.QUERY_COORDONNEE_ENREG, content);
                return coordonnee;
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

        public async Task<Coordonnee> SaveAdressePostale(Coordonnee coordonnee)
        {
            try
            {
                var serializerSettings = new JsonSerializerSettings
                {
                    NullValueHandling = NullValueHandling.Ignore
                };
                String content = JsonConvert.SerializeObject(coordonnee, serializerSettings);
                JObject result =  await HttpHelper.PostAsync(APIConstantes.URL_BASE_API + APIConstantes.URL_COORDONNEE + "/" + APIConstantes.QUERY_ADRESSE, content);

                // Errors are detected by text: the first token of the response is rendered and
                // searched for "error", so {"error":"..."} makes the method return null, while an
                // empty object keeps the success path.
                if (result.First!=null && result.First.ToString().Contains("error"))
                {
                    return null;
                }

                return coordonnee;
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
