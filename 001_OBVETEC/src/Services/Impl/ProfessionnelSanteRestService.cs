/*
 * Finds health professionals around a point on a map. getPositionFromAdress geocodes a postal
 * address into a Position, whose latitude and longitude have the form the search method takes.
 * listerCodesProfessionnelsSante supplies category codes of the kind the search filters on. The
 * search queries the geolocation endpoint once for each selected organisme and joins the lists.
 * The methods handle server errors differently: the code list comes back empty when the server
 * reports an error, while the search throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using OBVETEC.Entites;
using OBVETEC.Pages;
using OBVETEC.Tools;
using Newtonsoft.Json.Linq;
using Xamarin.Forms.Maps;

[assembly: Xamarin.Forms.Dependency(typeof(OBVETEC.Services.Impl.ProfessionnelSanteRestService))]

namespace OBVETEC.Services.Impl
{
    class ProfessionnelSanteRestService : IProfessionnelSanteRestService
    {
        public async Task<Position> getPositionFromAdress(string adresse)
        {
            try
            {
                // The base URL comes from HttpHelper.BaseUrl with a fallback argument;
                // string.Format below fills {0} and {1} with the encoded address and the key.
                string urlApiGoogleMaps = HttpHelper.BaseUrl("OBVETEC_GEOCODING_URL", "https://maps.googleapis.com/") + "maps/api/geocode/json?address={0}&key={1}";
                // The address is URL-encoded: spaces become "+", and "&", "#" or accents are escaped.
                JObject data = await HttpHelper.GetAsync(string.Format(urlApiGoogleMaps, System.Net.WebUtility.UrlEncode(adresse), "YOUR_GOOGLE_MAPS_API_KEY"));
                // Only the first result is used, even when the address matches several places.
                var location = data["results"].First["geometry"]["location"];
                return new Position(location["lat"].ToObject<Double>(), location["lng"].ToObject<Double>());
            }
            catch (Exception) {
                // Any failure, including no results, is passed on: the caller reports it instead
                // of searching around (0, 0).
                throw;
            }
        }

        /*Liste les codes de professionnels de santé*/
        public async Task < List < CodeProfessionnelSante >> listerCodesProfessionnelsSante()
        {
            JObject data;
            try
            {
                data = await HttpHelper.GetAsync(HttpHelper.host + "api/v2/geolocalisation/categorie?organisme=ALMERYS");
                List<CodeProfessionnelSante> res = new List<CodeProfessionnelSante>();
                await Task.Run(() =>
                {
                    // When the response carries an errorMessage, the method returns the empty list
                    // created above instead of throwing.
                    if (data.SelectToken("errorMessage") == null) // si le service a réussit
                    {
                        res = data.SelectToken("data") // ou le bloc de plus haut niveau
                                  .Select(s => {
                                      return s.ToObject<CodeProfessionnelSante>();
                                  }).ToList();
                    }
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

        public async Task < List < ProSantePageItem >> recupererProfessionnelsSanteAsync(string numAdherent, bool showOnlyItelis, Double latitude, Double longitude, List < string > codesProfessionnelsSante, int? rayon, bool isAlmerys, bool isItelis, bool isSanteClair)
        {
            try
            {
                /* Construction de l'URL */
                string facultatif = "";
                if (rayon.HasValue)
                {
                    // Without a radius the request carries no rayon parameter at all; a rayon of
                    // 10 adds "&rayon=10".
                    facultatif = "&rayon=" + rayon;
                }


                // Codes are joined with a comma and a space, so ["A1", "B2"] gives "A1, B2"; an
                // empty list gives an empty code value.
                string codes = string.Join(", ", codesProfessionnelsSante);

                // Pour s'assurer que la latitude et la longitude soient bien sous forme de "xx.xxx" et non "xx,xx"
                System.Globalization.NumberFormatInfo nfi = new System.Globalization.NumberFormatInfo();
                nfi.NumberDecimalSeparator = ".";


                // Stays null if neither organisme flag is set, and null is then returned.
                List < ProSantePageItem > res = null;
                if (isAlmerys)
                {
                    JObject data = await HttpHelper.GetAsync(HttpHelper.host + "api/v2/geolocalisation/professionnelssante?numAdherent=" + numAdherent +
                       "&latitude=" + latitude.ToString(nfi) + "&longitude=" + longitude.ToString(nfi) + "&code=" + codes + "&organisme=ALMERYS" + facultatif);

                    await Task.Run(() =>
                    {
                        if (data.SelectToken("errorMessage") == null) // si le service a réussit
                        {
                            // data.First.First is the value of the response's first property,
                            // whatever its name, and is expected to be the array of professionals.
                            res = data.First.First //premier array
                                     .Select(s => {
                                         return s.ToObject<ProSantePageItem>();
                                     }).ToList();
                        }
                        else
                        {
                            // Thrown inside Task.Run, this exception is rethrown by the await and
                            // again by the catch blocks, so one failed organisme ends the whole
                            // search with no partial results.
                            throw new InvalidOperationException("Service indisponible");
                        }
                    });
                }

                // Traçage spécifique ITELIS
                if (isItelis) { 
                    JObject data2 = await HttpHelper.GetAsync(HttpHelper.host + "api/v2/geolocalisation/professionnelssante?numAdherent=" + numAdherent +
                                              "&latitude=" + latitude.ToString(nfi) + "&longitude=" + longitude.ToString(nfi) + "&code=" + codes + "&organisme=ITELIS" + facultatif);

                    List < ProSantePageItem > res2 = null;
                    await Task.Run(() =>
                    {
                        if (data2.SelectToken("errorMessage") == null) // si le service a réussit
                        {
                            res2 = data2.First.First //premier array
                                     .Select(s => {
                                         return s.ToObject<ProSantePageItem>();
                                     }).ToList();

                        }
                        else
                        {
                            throw new InvalidOperationException("Service indisponible");
                        }
                    });

                    // If only the second organisme was queried, res is still null here and must be
                    // created before items are appended.
                    if (res == null)
                    {
                        res = new List<ProSantePageItem>();
                    }
                    // Results are appended after the first organisme's items, with no removal of
                    // duplicates; for example, lists of 3 and 2 items give a list of 5.
                    foreach (ProSantePageItem itemItelis in res2)
                    {
                        res.Add(itemItelis);
                    }
                }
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
