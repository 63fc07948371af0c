using System.Collections.Generic;
using System.Linq;
using OBVETEC.Entites.MetaDonnee;
using OBVETEC.Tools;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using System;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.MetaDonneeRestService))]

namespace OBVETEC.Services.Impl
{
    /// <summary>
    /// Loads reference lists (domaines) selected by a four-letter code.
    /// </summary>
    class MetaDonneeRestService : IMetaDonneeRestService
    {
        /**
        * Used to retrieve the list of type of roads
        * @return async List<Domaine> value
        */
        public Task<List<Domaine>> RefreshDataTypesVoiesAsync()
        {
            // "TVOI" selects the road-type list.
            return RefreshDataMetadonneeAsync("TVOI");
        }

        /**
        * Used to retrieve the list of type of bureaux de distribution
        * @return async List<Domaine> value
        */
        public Task<List<Domaine>> RefreshDataBTQAsync()
        {
            // "TBVO" selects the list used for delivery offices.
            return RefreshDataMetadonneeAsync("TBVO");
        }

        /**
        * Used to retrieve the list of type of metadonnee wanted
        * @param string codeMetadonnee : the code of the metadonnee to reload
        * @return async List<Domaine> value
        */
        private async Task<List<Domaine>> RefreshDataMetadonneeAsync(string codeMetadonnee)
        {
            JObject data;
            try
            {
                data = await HttpHelper.GetAsync(HttpHelper.host + "api/v2/domaines?code=" + codeMetadonnee);
                List<Domaine> res = null;
                await Task.Run(() =>
                {
                    // Returns null only if the task fails; otherwise an empty "data" array gives
                    // an empty list.
                    res = data.SelectToken("data").Select(s =>
                    {
                        return s.ToObject<Domaine>();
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
