/*
 * Fetches a member's permissions as one dictionary keyed by the top-level property names of the
 * server's JSON response.
 */
using System;
using System.Collections.Generic;
using OBVETEC.Tools;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.PermissionRestService))]

namespace OBVETEC.Services.Impl
{
    class PermissionRestService : IPermissionRestService
    {
        public async Task<Dictionary<string, Object>> GetPermissionsList(string numAdherent)
        {
            JObject data;
            try
            {
                Dictionary<string, object> res = new Dictionary<string, object>();
                data = await HttpHelper.GetAsync(HttpHelper.host + "api/v1/espaceadherent/permissions/" + numAdherent);
                await Task.Run(() =>
                {
                    // With Dictionary<string, object>, Json.NET gives simple values as CLR types
                    // such as string or long, and nested objects or arrays as JToken instances, so
                    // callers must handle both kinds.
                    res = data.ToObject<Dictionary<string, object>>();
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
