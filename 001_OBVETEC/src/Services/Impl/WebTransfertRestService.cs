/*
 * Posts a PliGedOE to the server, either alone as JSON or with a picked file in a multipart
 * request, and reports whether the server's reply looks like an error. Both overloads serialise
 * with null properties left out and apply the same check to the reply.
 */
using System;
using System.Threading.Tasks;
using OBVETEC.Entites;
using OBVETEC.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Essentials;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.WebTransfertRestService))]

namespace OBVETEC.Services.Impl
{
    public class WebTransfertRestService : IWebTransfertRestService
    {
        public async Task<bool> PostPliGed(PliGedOE pliGedOE)
        {
            try
            {
                string json = JsonConvert.SerializeObject(pliGedOE, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                JObject response = await HttpHelper.PostAsync(HttpHelper.host + "api/v2/pliged?tache=true", json);

                // response.First is the reply's first property, and its text includes both its
                // name and its value. So {"errorMessage": "x"} gives false, as does any first
                // value containing "error", while a reply with no properties gives true.
                if (response.First != null && response.First.ToString().Contains("error"))
                {
                    return false;
                }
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

        public async Task<bool> PostPliGed(PliGedOE pliGedOE, FileResult file)
        {
            try
            {
                string json = JsonConvert.SerializeObject(pliGedOE, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                // The JSON and the file are passed to PostAsync together with the names "pliGedOE"
                // and "file".
                JObject response = await HttpHelper.PostAsync(HttpHelper.host + "api/v2/pliged/multipart?tache=true", json, "pliGedOE", file, "file");

                if (response.First != null && response.First.ToString().Contains("error"))
                {
                    return false;
                }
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
    }
}
