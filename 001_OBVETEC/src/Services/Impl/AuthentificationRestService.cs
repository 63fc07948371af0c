/*
 * Checks a login and password against the back end and returns the person's BPU. It returns null
 * when the server reports no match or the call times out. The password is sent under both the mdp
 * and password keys, alongside a fixed application code.
 */
using OBVETEC.Entites;
using OBVETEC.Entites.Exceptions;
using OBVETEC.Services;
using OBVETEC.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using Xamarin.Forms;
using System.Collections.Generic;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.AuthentificationRestService))]

namespace OBVETEC.Services.Impl
{
    class AuthentificationRestService : IAuthentificationRestService
    {
        public AuthentificationRestService()
        {

        }

        /// <summary>
        /// Permet de savoir si l'utilisateur existe
        /// </summary>
        /// <returns></returns>
        public async System.Threading.Tasks.Task<string> authentifier(String username, String mdp)
        {
            try
            {
                Dictionary<string,string> bodyRequest = new Dictionary<string, string>();
                bodyRequest.Add("login", username);
                bodyRequest.Add("mdp", mdp);
                bodyRequest.Add("password", mdp);
                bodyRequest.Add("codeApplication","WEB_OBVETEC");

                JObject jsonServeur = await HttpHelper.PostAsync(HttpHelper.host + "api/v1/authentification/appmobileite", bodyRequest);

                JToken informations = jsonServeur.SelectToken("informations");

                if(informations == null || informations.First == null)
                {
                    return null;
                }

                // The first child of informations carries the BPU behind a prefix in either case,
                // e.g. BPU::12345 becomes 12345.
                return informations.First.ToString().Replace("BPU::", "").Replace("bpu::", "");
            }
            catch (TimeoutApplicationException)
            {
                // A timeout counts as a failed login here, so UserHelper.logIn returns null rather
                // than logging out.
                return null;
            }
            catch(Exception e)
            {
                throw e;
            }
        }

    }
}
