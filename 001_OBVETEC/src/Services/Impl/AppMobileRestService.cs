/*
 * Client for the back end's mobile-application endpoints. Most methods await HttpHelper for a JSON
 * reply, then read one value or map the reply inside an awaited Task.Run, and rethrow any
 * exception to the caller. One method sends no request and only builds a link from a token.
 * listerContenuSpinner is the one synchronous call: it reads an XML feed and returns an empty list
 * instead of throwing.
 */
using OBVETEC.Entites;
using OBVETEC.Services;
using OBVETEC.Tools;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Linq;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.AppMobileRestService))]

namespace OBVETEC.Services.Impl
{
    /// <summary>
    /// Most calls here read the first value of the reply's first property (First.First), so a
    /// reply with no properties throws.
    /// </summary>
    class AppMobileRestService : IAppMobileRestService
    {
        /// <summary>
        /// Permet de consulter la version courante de l'application mobile
        /// </summary>
        /// <returns></returns>
        public async Task<string> consulterNumeroVersion()
        {
            try
            {
                // The reply's first property holds the server version string. UserHelper.logIn
                // compares that string with the app's own version and refuses the login on a
                // mismatch.
                JObject jsonServeur = await HttpHelper.GetAsync(HttpHelper.host + "api/v1/appmobile/version");

                string version = null;
                // The read runs in an awaited Task.Run, so version is set before it is returned.
                // The methods below use the same pattern.
                await Task.Run(() =>
                {
                    version = jsonServeur.First.First.ToString();
                });

                return version;
            }
            catch (InvalidOperationException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Permet de consulter l'url du site web pour la reinitialisation du mot de passe
        /// </summary>
        /// <returns></returns>
        public async Task<string> consulterUrlResetMdp()
        {
            try
            {
                JObject jsonServeur = await HttpHelper.GetAsync(HttpHelper.host + "api/v1/appmobile/password");

                string url = null;
                await Task.Run(() =>
                {
                    url = jsonServeur.First.First.ToString();
                });

                return url;
            }
            catch (InvalidOperationException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Permet de consulter le contact de la mutuelle
        /// </summary>
        /// <returns></returns>
        public async Task<ContactMutuelle> GetContactMutuelle(string numeroContrat, string numeroAdherent)
        {
            try
            {
                // Contract and member numbers are appended as raw path segments. The whole reply
                // object, not one property, is mapped onto ContactMutuelle.
                JObject jsonServeur = await HttpHelper.GetAsync(HttpHelper.host + "api/v1/appmobile/contactmutuelle/" + numeroContrat + "/" + numeroAdherent);

                ContactMutuelle cm = null;
                await Task.Run(() =>
                {
                    cm = jsonServeur.ToObject<ContactMutuelle>();
                });

                return cm;
            }
            catch (InvalidOperationException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<string> GetTokenSanteClair(string login, string password)
        {
            try
            {
                // The credentials go in the request body as a login/password dictionary, and the
                // token is the reply's first value. UserHelper calls this without awaiting it, so
                // the token can arrive after login has finished.
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("login", login);
                dic.Add("password", password);
                JObject jsonServeur = await HttpHelper.PostAsync(HttpHelper.host + "api/v1/santeclair/generatetoken", dic);

                string cm = null;
                await Task.Run(() =>
                {
                    cm = jsonServeur.First.First.ToString();
                });

                return cm;
            }
            catch (InvalidOperationException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public string GetUrlWebappSanteClair(string token)
        {
            // No request is made here. The placeholder in the base address is replaced by this
            // fixed identifier, and the token is appended unchanged as the last query value.
            string idPart = "MELRONO";
            string baseUrl = "https://services.santeclair.fr/pu/mysanteclair/authentification.do?idPart=${TOREPLACE}&idJeton=";
            string result = baseUrl.Replace("${TOREPLACE}", idPart) + token;
            return result;
        }

        /// <summary>
        /// Indisponibilité de message défilant
        /// </summary>
        /// <returns></returns>
        public async Task<List<string>> GetIndisponibilites()
        {
            try
            {
                JObject jsonServeur = await HttpHelper.GetAsync(HttpHelper.host + "api/v1/appmobile/indispos");

                // The message list sits under the reply's data property. If data is absent,
                // GetValue returns null and ToString throws, and that exception reaches the caller
                // like any other failure.
                string oString = jsonServeur.GetValue("data").ToString();

                List<string> res = null;
                await Task.Run(() =>
                {
                    // data is turned back into text and then parsed again into a list of message
                    // strings.
                    res = JsonConvert.DeserializeObject<List<string>>(oString);
                });
                return res;
            }
            catch (InvalidOperationException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public async Task<List<IndispoMain>> GetIndisposMain()
        {
            try
            {
                // The reply has the same shape as GetIndisponibilites, but each element of data is
                // mapped onto an IndispoMain object.
                JObject jsonServeur = await HttpHelper.GetAsync(HttpHelper.host + "api/v1/appmobile/indispos/main");

                string oString = jsonServeur.GetValue("data").ToString();

                List<IndispoMain> res = null;
                await Task.Run(() =>
                {
                    res = JsonConvert.DeserializeObject<List<IndispoMain>>(oString);
                });
                return res;
            }
            catch (InvalidOperationException e)
            {
                throw e;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public List<SpinnerOE> listerContenuSpinner()
        {
            try
            {
                string uri = HttpHelper.host + "api/v1/appmobile/spinner";
                // This is a blocking request on the calling thread. The three headers identify the
                // calling application to the server.
                HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(uri);
                webRequest.Headers.Add("codeApplication", "APP_MOBILE");
                webRequest.Headers.Add("typeApplication", "APP");
                webRequest.Headers.Add("mutuelleGestion", "OBVETEC");

                XDocument xdoc;
                using (WebResponse response = webRequest.GetResponse())
                using (System.IO.Stream flux = response.GetResponseStream())
                {
                    xdoc = XDocument.Load(flux);
                }

                // The feed is XML whose root, carrousel, holds item elements. A reply without that
                // root throws here, and the outer catch turns that into an empty list.
                IEnumerable<XElement> items = xdoc.Element("carrousel").Elements("item");

                var list = new List<SpinnerOE>();

                foreach (XElement item in items)
                {
                    SpinnerOE spinner = new SpinnerOE();
                    // Every item needs an image element, or .Value throws and the whole feed comes
                    // back empty. The image address is the feed address plus the image name, e.g.
                    // logo.png gives .../api/v1/appmobile/spinner/logo.png.
                    spinner.nomImage = item.Element("image").Value;
                    spinner.urlImage = $@"{uri}/{spinner.nomImage}";
                    if (item.Element("url") != null)
                    {
                        spinner.urlCallback = item.Element("url").Value;
                    }

                    if (item.Element("start") != null)
                    {
                        // A start or stop date that DateHelper cannot parse is ignored. That bound
                        // is left unset, as if the element were missing.
                        try
                        {
                            spinner.dateDebutAffichage = DateHelper.createDateTime(item.Element("start").Value);
                        }
                        catch(Exception) { }
                    }
                    if (item.Element("stop") != null)
                    {
                        try
                        {
                            spinner.dateFinAffichage = DateHelper.createDateTime(item.Element("stop").Value);
                        }
                        catch (Exception) { }
                    }

                    // An item is kept only while the current time lies inside its window, and a
                    // missing bound is open. E.g. start yesterday with no stop keeps the item;
                    // stop yesterday drops it.
                    if ((spinner.dateFinAffichage == null || spinner.dateFinAffichage >= DateTime.Now)
                        && (spinner.dateDebutAffichage == null || spinner.dateDebutAffichage <= DateTime.Now))
                    {
                        list.Add(spinner);
                    }
                }
                return list;
            }
            catch (InvalidOperationException)
            {
                // Any request or parsing failure gives an empty carousel instead of an exception.
                return new List<SpinnerOE>();
            }
            catch (Exception)
            {
                return new List<SpinnerOE>();
            }
        }
    }
}
