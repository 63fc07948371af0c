/*
 * Sends API requests through one shared HttpClient, and each request is bounded by its own
 * TimeoutSecondes delay. Every GET and POST helper goes through EnvoyerAsync, which adds the
 * mutual's headers and the Bearer token only for URLs under host, stores any X-Auth-Token that
 * comes back, and maps statuses in order: 401, then 413, then any other failure. The JSON helpers
 * then parse the body with LireJsonAsync, while the byte and raw-response helpers skip that step.
 * accessToken and appVersion are static, so every caller shares them.
 */
using OBVETEC.Entites.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace OBVETEC.Tools
{
    /// <summary>
    /// Appels HTTP vers l'API de la mutuelle. Un délai dépassé ou une session refusée (401) lève
    /// TimeoutApplicationException, un envoi trop volumineux (413) RequestTooBigException, toute
    /// autre réponse en erreur InvalidOperationException avec un message présentable.
    /// </summary>
    public static class HttpHelper
    {
        #region Fields

        /// <summary>
        /// Base de l'API (se termine par "/"), prise dans OBVETEC_API_URL.
        /// </summary>
        public static string host = BaseUrl("OBVETEC_API_URL", "https://api2.mutuelle.example/");

        /// <summary>
        /// Jeton de session reçu à la connexion (en-tête X-Auth-Token), envoyé ensuite en Bearer.
        /// </summary>
        public static string accessToken = string.Empty;

        /// <summary>
        /// Sent as the versionApplication header when non-empty; while null or empty, the header is
        /// left out.
        /// </summary>
        public static string appVersion;

        /// <summary>
        /// Read as each request starts, so a change applies only to requests sent afterwards.
        /// </summary>
        public static int TimeoutSecondes = 30;

        /// <summary>
        /// Infinite, so that only the per-call delay built from TimeoutSecondes in EnvoyerAsync
        /// ends a slow request, and HttpClient's default 100-second limit does not also apply.
        /// </summary>
        private static readonly HttpClient client = new HttpClient { Timeout = Timeout.InfiniteTimeSpan };

        #endregion

        #region Methods

        /// <summary>
        /// Only the environment value is trimmed; the fallback is used as given. Either way a
        /// missing slash is appended, e.g. " base " gives "base/". The trailing slash keeps
        /// EnvoyerAsync's StartsWith check from matching a sibling path such as base2.
        /// </summary>
        public static string BaseUrl(string variable, string defaut)
        {
            string url = Environment.GetEnvironmentVariable(variable);
            url = string.IsNullOrWhiteSpace(url) ? defaut : url.Trim();
            return url.EndsWith("/") ? url : url + "/";
        }

        public static async Task<JObject> GetAsync(string url)
        {
            return await LireJsonAsync(await EnvoyerAsync(new HttpRequestMessage(HttpMethod.Get, url)));
        }

        public static async Task<JObject> PostAsync(string url, Dictionary<string, string> body)
        {
            // The dictionary becomes a flat JSON object of strings, e.g. {"a":"1"}, which the
            // string overload below then sends.
            return await PostAsync(url, JsonConvert.SerializeObject(body));
        }

        public static async Task<JObject> PostAsync(string url, string json)
        {
            var requete = new HttpRequestMessage(HttpMethod.Post, url)
            {
                Content = new StringContent(json ?? string.Empty, Encoding.UTF8, "application/json")
            };
            return await LireJsonAsync(await EnvoyerAsync(requete));
        }

        public static async Task<JObject> PostAsync(string url, string json, string jsonPartName, FileResult file, string filePartName)
        {
            var contenu = new MultipartFormDataContent();
            // The JSON and the file travel as two named parts of one multipart body, and the file
            // part keeps the FileResult's content type and file name.
            contenu.Add(new StringContent(json, Encoding.UTF8, "application/json"), jsonPartName);
            var fichier = new StreamContent(await file.OpenReadAsync());
            fichier.Headers.ContentType = new MediaTypeHeaderValue(file.ContentType);
            contenu.Add(fichier, filePartName, file.FileName);
            return await LireJsonAsync(await EnvoyerAsync(new HttpRequestMessage(HttpMethod.Post, url) { Content = contenu }));
        }

        public static async Task<byte[]> GetByteDocAsync(string url)
        {
            // Only success responses get past EnvoyerAsync, so these bytes never hold an error
            // body.
            HttpResponseMessage response = await EnvoyerAsync(new HttpRequestMessage(HttpMethod.Get, url));
            return await response.Content.ReadAsByteArrayAsync();
        }

        public static async Task<HttpResponseMessage> GetHttpResponseMessageAsync(string url, string accept)
        {
            var requete = new HttpRequestMessage(HttpMethod.Get, url);
            // With a null accept, no Accept header is added; the response is returned unread for
            // the caller to consume.
            if (accept != null)
            {
                requete.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(accept));
            }
            return await EnvoyerAsync(requete);
        }

        /// <summary>
        /// Trace de diagnostic : ne bloque pas et ne lève jamais.
        /// </summary>
        public static Task SendLogAsync(string message)
        {
            // Debug.WriteLine is conditional on the DEBUG symbol, so in a release build this does
            // nothing.
            Debug.WriteLine(message);
            return Task.CompletedTask;
        }

        private static async Task<HttpResponseMessage> EnvoyerAsync(HttpRequestMessage requete)
        {
            // Les en-têtes de la mutuelle et le jeton de session ne partent que vers son API.
            if (requete.RequestUri.AbsoluteUri.StartsWith(host, StringComparison.OrdinalIgnoreCase))
            {
                requete.Headers.Add("codeApplication", "APP_MOBILE");
                requete.Headers.Add("typeApplication", "APP");
                requete.Headers.Add("mutuelleGestion", "OBVETEC");
                if (!string.IsNullOrEmpty(appVersion))
                {
                    requete.Headers.Add("versionApplication", appVersion);
                }
                // Empty until a response carries X-Auth-Token, so calls made before that go out
                // without Authorization.
                if (!string.IsNullOrEmpty(accessToken))
                {
                    requete.Headers.Authorization = new AuthenticationHeaderValue("Bearer", accessToken);
                }
            }

            HttpResponseMessage response;
            // SendAsync without a completion option buffers the whole body, so the delay covers
            // the download as well.
            using (var delai = new CancellationTokenSource(TimeSpan.FromSeconds(TimeoutSecondes)))
            {
                try
                {
                    response = await client.SendAsync(requete, delai.Token);
                }
                catch (OperationCanceledException)
                {
                    // No other token is passed, so a cancellation here means the delay ran out.
                    throw new TimeoutApplicationException();
                }
                catch (HttpRequestException)
                {
                    throw new InvalidOperationException("Service indisponible, veuillez réessayer plus tard.");
                }
            }

            // Read before any status check, so even an error response can replace the session
            // token; several values are joined with no separator, e.g. "ab" and "cd" give "abcd".
            if (response.Headers.TryGetValues("X-Auth-Token", out IEnumerable<string> jetons))
            {
                accessToken = string.Join("", jetons);
            }
            // Tested ahead of the generic branch, so a refused session is reported the same way as
            // an expired delay.
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new TimeoutApplicationException();
            }
            if (response.StatusCode == HttpStatusCode.RequestEntityTooLarge)
            {
                throw new RequestTooBigException();
            }
            if (!response.IsSuccessStatusCode)
            {
                string message = null;
                try
                {
                    // A non-JSON body throws a JsonException, and a missing errorMessage casts to
                    // null; both leave message null.
                    message = (string)JObject.Parse(await response.Content.ReadAsStringAsync())["errorMessage"];
                }
                catch (JsonException)
                {
                }
                // E.g. a 503 whose body is {} gives "Service indisponible (503)."
                throw new InvalidOperationException(message ?? "Service indisponible (" + (int)response.StatusCode + ").");
            }
            return response;
        }

        private static async Task<JObject> LireJsonAsync(HttpResponseMessage response)
        {
            // A blank body, as with a 204, yields an empty JObject, so callers can index the
            // result without a null check.
            string texte = await response.Content.ReadAsStringAsync();
            // Les dates restent les chaînes envoyées par l'API : les entités les lisent ainsi.
            return string.IsNullOrWhiteSpace(texte) ? new JObject()
                : JsonConvert.DeserializeObject<JObject>(texte, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
        }

        #endregion
    }
}
