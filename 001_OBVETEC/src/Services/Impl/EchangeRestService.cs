/*
 * Sends exchange records to the server and reads the list of request types. The two post methods
 * serialise their argument with null properties left out. They return true once
 * HttpHelper.PostAsync completes, so a failed post shows up as an exception, never as false. The
 * read method turns the whole response object into a string dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBVETEC.Entites;
using OBVETEC.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.EchangeRestService))]

namespace OBVETEC.Services.Impl
{
    class EchangeRestService : IEchangeRestService
    {
        /**
        * @param echangeOE 
        * @return true once the echangeOE is sent, asynchronously
        */
        public async Task<bool> PostEchangeAsync(EchangeOE echangeOE)
        {
            try
            {
                // With NullValueHandling.Ignore, a property left null is omitted from the JSON
                // instead of being sent as null.
                string json = JsonConvert.SerializeObject(echangeOE, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                await HttpHelper.PostAsync(string.Concat(HttpHelper.host, "api/v2/echange/enregistrer"), json);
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

        public async Task<bool> PostEchangeGrasSavoyeAsync(EchangeEnrichi echangeOE)
        {
            try
            {
                string json = JsonConvert.SerializeObject(echangeOE, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                // Uses the same serialisation as PostEchangeAsync, but takes an EchangeEnrichi and
                // sends it to a separate v1 endpoint.
                await HttpHelper.PostAsync(string.Concat(HttpHelper.host, "api/v1/appmobile/echange/enregistrergs"), json);
                return true;
            }
            catch (InvalidOperationException ex)
            {
                throw ex;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public async Task<Dictionary<string, string> > consulterTypeDemande()
        {
            JObject data;
            try
            {
                data = await HttpHelper.GetAsync(HttpHelper.host + "api/v2/echange/consulterTypeDemande");
                Dictionary<string, string> res = new Dictionary<string, string>();
                await Task.Run(() =>
                {
                    // The response's top-level properties become the keys, each with its value as
                    // a string; unlike the other services, there is no nested "data" array here.
                    res = data.ToObject<Dictionary<string, string>>();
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
