// Remplaçant du serveur d'API de la mutuelle et de l'API de géocodage que l'application appelle.
// Il sert chaque appel des services de l'application à partir de son fichier de données
// (data.json) : connexion, lectures filtrées par adhérent, PDF générés à la demande, envois par
// courriel écrits dans un dossier outbox, demandes, justificatifs et coordonnées enregistrés.
// Démarrage : dotnet run --project stubs/Server -- --urls http://127.0.0.1:5080
using System.Globalization;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Server.Kestrel.Core;
using OBVETEC.Server;

var builder = WebApplication.CreateBuilder(args);
builder.Logging.SetMinimumLevel(LogLevel.Warning);
builder.Services.Configure<KestrelServerOptions>(o => o.Limits.MaxRequestBodySize = 20_000_000);
builder.Services.Configure<FormOptions>(o => o.MultipartBodyLengthLimit = 20_000_000);
var app = builder.Build();
var donnees = new Donnees(builder.Configuration["data"] ?? Path.Combine(AppContext.BaseDirectory, "data.json"),
    builder.Configuration["dossier"] ?? Environment.GetEnvironmentVariable("OBVETEC_SERVER_DATA") ?? Path.Combine(Path.GetTempPath(), "obvetec-server"));
Routes.Declarer(app, donnees);
app.Run();

namespace OBVETEC.Server
{
    public static class Routes
    {
        private const long TailleMaxJustificatif = 1_572_864; // 1,5 Mo

        public static void Declarer(WebApplication app, Donnees d)
        {
            // --- sans session ---
            app.MapGet("/api/v1/appmobile/version", () => Json(new JsonObject { ["version"] = d.Str("version") }));
            app.MapGet("/api/v1/appmobile/password", () => Json(new JsonObject { ["url"] = d.Str("urlResetMdp") }));
            app.MapGet("/api/v1/appmobile/indispos", () => Json(new JsonObject { ["data"] = d.Copie("indispos") }));
            app.MapGet("/api/v1/appmobile/indispos/main", () => Data(d.Liste("indisposMain").Where(i =>
                (Criteres.Date((string)i["dateDebut"]) ?? DateTime.MinValue) <= DateTime.Now && DateTime.Now < (Criteres.Date((string)i["dateFin"])?.AddDays(1) ?? DateTime.MaxValue))));
            app.MapGet("/api/v1/appmobile/spinner", (HttpRequest r) => Results.Content(d.Carrousel(), "application/xml"));
            app.MapGet("/api/v1/appmobile/spinner/{image}", (string image) => Results.File(Pdf.ImageVide(), "image/png"));
            app.MapPost("/api/v1/authentification/appmobileite", async (HttpRequest r) =>
            {
                var corps = await Corps(r);
                var membre = d.Connecter((string)corps?["login"], (string)corps?["mdp"], out string jeton);
                if (membre == null)
                {
                    return Erreur(403, "Identifiant ou mot de passe incorrect.");
                }
                r.HttpContext.Response.Headers["X-Auth-Token"] = jeton;
                return Json(new JsonObject { ["informations"] = new JsonArray("BPU::" + (string)membre["bpu"]) });
            });
            // This route keeps the shape of the Google Geocoding API response but fills it only
            // from the geocodage table. A hit gives a single result holding just
            // geometry.location, while Google also returns formatted_address, address_components,
            // place_id, types and the rest of geometry, and can list several matches. No key
            // parameter is read here, whereas Google answers REQUEST_DENIED when no valid key is
            // sent.
            app.MapGet("/maps/api/geocode/json", (string address) =>
            {
                var lieu = d.Geocoder(address);
                if (lieu == null)
                {
                    // Google also answers ZERO_RESULTS with an empty results array when nothing is
                    // found. Here the same answer comes back for any address whose words miss the
                    // table, even one Google would resolve.
                    return Json(new JsonObject { ["results"] = new JsonArray(), ["status"] = "ZERO_RESULTS" });
                }
                var resultat = new JsonObject { ["geometry"] = new JsonObject { ["location"] = new JsonObject { ["lat"] = lieu.Value.lat, ["lng"] = lieu.Value.lng } } };
                return Json(new JsonObject { ["results"] = new JsonArray(resultat), ["status"] = "OK" });
            });

            // --- avec session (le reste) ---
            var api = app.MapGroup("/").AddEndpointFilter(async (ctx, next) =>
                d.Session(ctx.HttpContext.Request) == null ? Erreur(401, "Session expirée.") : await next(ctx));

            api.MapPost("/api/v1/santeclair/generatetoken", (HttpRequest r) =>
                Json(new JsonObject { ["token"] = "SC-" + Guid.NewGuid().ToString("N") }));
            api.MapGet("/api/v1/appmobile/contactmutuelle/{numContrat}/{numAdherent}", (string numContrat, string numAdherent) =>
            {
                var contrat = d.Liste("contrats").FirstOrDefault(c => (string)c["numContrat"] == numContrat && (string)c["numAdherent"] == numAdherent);
                return contrat == null ? Erreur(404, "Contrat inconnu.") : Json(contrat["contact"]?.DeepClone());
            });

            // Attestations et documents juridiques
            api.MapGet("/api/v2/attestations/{numAdherent}", (string numAdherent) =>
                Data(d.Liste("attestations").Where(a => (string)a["numAdherent"] == numAdherent)));
            api.MapGet("/api/v2/attestations/{numAdherent}/{code}/generees", (string numAdherent, string code, string bpu) =>
            {
                var attestation = d.Liste("attestations").FirstOrDefault(a => (string)a["numAdherent"] == numAdherent && (string)a["code"] == code);
                return attestation == null ? Erreur(404, "Attestation inconnue.") : PdfDe((string)attestation["libelle"], d.LignesAttestation(numAdherent, bpu));
            });
            api.MapPost("/api/v2/attestations/{numAdherent}/{code}/envoyerParEmail", async (HttpRequest r, string numAdherent, string code) =>
            {
                var attestation = d.Liste("attestations").FirstOrDefault(a => (string)a["numAdherent"] == numAdherent && (string)a["code"] == code);
                if (attestation == null) return Erreur(404, "Attestation inconnue.");
                var corps = await Corps(r);
                return EnvoyerGabarit(d, corps, Pdf.Document((string)attestation["libelle"], d.LignesAttestation(numAdherent, (string)corps?["bpu"])));
            });
            api.MapGet("/api/v2/attestations/juridiques/{numAdherent}", (string numAdherent, string statutRiRmSante, string statutRiRmPrev) =>
                Data(d.Liste("documentsJuridiques").Where(j => j["statut"] == null || (string)j["statut"] == statutRiRmSante || (string)j["statut"] == statutRiRmPrev)));
            api.MapGet("/api/v2/attestations/juridiques/{type}/{nomFichier}/generees", (string type, string nomFichier) =>
            {
                var doc = d.DocumentJuridique(type, nomFichier);
                return doc == null ? Erreur(404, "Document inconnu.") : PdfDe((string)doc["libelle"], new[] { "Millésime " + (string)doc["millesime"] });
            });
            api.MapPost("/api/v2/attestations/juridiques/{type}/{nomFichier}/envoyerParEmail", async (HttpRequest r, string type, string nomFichier) =>
            {
                var doc = d.DocumentJuridique(type, nomFichier);
                if (doc == null) return Erreur(404, "Document inconnu.");
                return EnvoyerGabarit(d, await Corps(r), Pdf.Document((string)doc["libelle"], new[] { "Millésime " + (string)doc["millesime"] }));
            });

            // Documents de la GED : avis d'échéance, appels de cotisation, décomptes prévoyance
            api.MapGet("/api/v2/ged/documents", (string codePiece, string numAdherent) =>
            {
                var codes = (codePiece ?? "").Split(',');
                return Data(d.Liste("ged").Where(g => (string)g["numAdherent"] == numAdherent
                    && g["fichiers"].AsArray().Any(f => codes.Contains((string)f["codePiece"]))));
            });
            api.MapGet("/api/v2/ged/documents/{code}", (string code) =>
            {
                var (doc, fichier) = d.FichierGed(code);
                return doc == null ? Erreur(404, "Document inconnu.") : PdfDe((string)fichier["libelle"], new[] { "Archivé le " + (string)doc["dateArchivage"] });
            });
            api.MapPost("/api/v2/ged/documents/{code}/envoyerParEmail", async (HttpRequest r, string code) =>
            {
                var (doc, fichier) = d.FichierGed(code);
                if (doc == null) return Erreur(404, "Document inconnu.");
                return EnvoyerGabarit(d, await Corps(r), Pdf.Document((string)fichier["libelle"], new[] { "Archivé le " + (string)doc["dateArchivage"] }));
            });

            // Contrats, carte de tiers payant, parrainage, groupe affinitaire, prévention
            api.MapGet("/api/v2/contrats", (string criteres) => Data(Criteres.Filtrer(d.Liste("contrats"), criteres)));
            api.MapGet("/api/v2/cartestp", (string numeroAdherent) =>
                Data(d.Liste("cartesTP").Where(c => (string)c["numeroAdherent"] == numeroAdherent)));
            api.MapGet("/api/v2/cartestp/pdf", (string numeroAdherent) =>
            {
                var carte = d.Liste("cartesTP").FirstOrDefault(c => (string)c["numeroAdherent"] == numeroAdherent);
                return carte == null ? Erreur(404, "Aucune carte.") : PdfDe("Carte de tiers payant " + (string)carte["numCarte"], Donnees.LignesCarte(carte));
            });
            api.MapPost("/api/v2/cartestp/envoyerParEmail", async (HttpRequest r) =>
            {
                var corps = await Corps(r);
                var carte = d.Liste("cartesTP").FirstOrDefault(c => (string)c["numeroAdherent"] == (string)corps?["numAdherent"]);
                if (carte == null) return Erreur(404, "Aucune carte.");
                d.Envoyer((string)corps["emailDestinataire"], "Votre carte de tiers payant",
                    Pdf.Document("Carte de tiers payant " + (string)carte["numCarte"], Donnees.LignesCarte(carte)));
                return Json(new JsonObject { ["statut"] = "OK" });
            });
            api.MapGet("/api/v2/parrainage/{bpu}", (string bpu) =>
            {
                var membre = d.MembrePar("bpu", bpu);
                return membre == null ? Erreur(404, "Adhérent inconnu.") : Json(new JsonObject { ["code"] = (string)membre["codeParrainage"] });
            });
            api.MapGet("/api/v2/groupeaffinitaire", (string refAdherent, string numeroContrat) =>
            {
                var membre = d.MembrePar("numAdherent", refAdherent);
                if (membre == null) return Erreur(404, "Adhérent inconnu.");
                var groupes = membre["groupes"].AsObject();
                return Json((numeroContrat != null && groupes.ContainsKey(numeroContrat) ? groupes[numeroContrat] : groupes["defaut"]).DeepClone());
            });
            api.MapGet("/api/v2/preventionplurielle", (string pflUserLogin) =>
                Json(new JsonObject { ["url"] = d.Str("urlPreventionPlurielle") + "?login=" + Uri.EscapeDataString(pflUserLogin ?? "") }));

            // Coordonnées
            api.MapGet("/api/v2/coordonneesbancaires", (string criteres) => Data(Criteres.Filtrer(d.Liste("coordonneesBancaires"), criteres)));
            api.MapGet("/api/v2/coordonnees", (string criteres) => Data(Criteres.Filtrer(d.Liste("coordonnees"), criteres)));
            api.MapPost("/api/v2/coordonnees/enregistrer", async (HttpRequest r) => Json(d.EnregistrerCoordonnee(await Corps(r))));
            api.MapPost("/api/v2/coordonnees/adresse", async (HttpRequest r) => Json(d.EnregistrerCoordonnee(await Corps(r))));

            // Décomptes santé
            api.MapGet("/api/v2/decomptes", (HttpContext c, string criteres, string tri, int? min, int? max) =>
                Page(c, Criteres.Filtrer(d.Liste("decomptes"), criteres), tri, min, max));
            api.MapGet("/api/v2/decomptes/gs", (HttpContext c, string criteres, string tri, int? min, int? max) =>
                Page(c, Criteres.Filtrer(d.Liste("decomptesGS"), criteres), tri, min, max));
            api.MapGet("/api/v2/ged/generes", (string nomDocument, string criteres) =>
            {
                var releve = d.Releve(criteres);
                return releve == null ? Erreur(400, "Critères incomplets.") : Json(new JsonObject { ["document"] = Convert.ToBase64String(releve) });
            });
            api.MapPost("/api/v2/ged/generes/envoyerParEmail", async (HttpRequest r) =>
            {
                var corps = await Corps(r);
                var releve = d.Releve((string)corps?["criteres"]);
                if (releve == null) return Erreur(400, "Critères incomplets.");
                d.Envoyer((string)corps["emailDestinataire"], "Votre relevé de remboursements", releve);
                return Json(new JsonObject { ["statut"] = "OK" });
            });

            // Échanges, demandes, justificatifs
            api.MapPost("/api/v2/echange/enregistrer", async (HttpRequest r) => Json(d.EnregistrerEchange(d.Session(r), await Corps(r))));
            api.MapPost("/api/v1/appmobile/echange/enregistrergs", async (HttpRequest r) => Json(d.EnregistrerEchange(d.Session(r), await Corps(r))));
            api.MapGet("/api/v2/echange/consulterTypeDemande", () => Json(d.Copie("typesDemande")));
            api.MapGet("/api/v2/echange/suivi", (string numeroAdherent) =>
                Data(d.Liste("demandes").Where(x => (string)x["numeroAdherent"] == numeroAdherent)));
            api.MapPost("/api/v2/pliged", async (HttpRequest r) => Json(d.EnregistrerPli(d.Session(r), await Corps(r), null)));
            api.MapPost("/api/v2/pliged/multipart", async (HttpRequest r) =>
            {
                if (r.ContentLength > TailleMaxJustificatif + 4096) return Erreur(413, "Requête trop volumineuse.");
                var form = await r.ReadFormAsync();
                var fichier = form.Files["file"];
                if (fichier == null) return Erreur(400, "Fichier manquant.");
                if (fichier.Length > TailleMaxJustificatif) return Erreur(413, "Requête trop volumineuse.");
                using var ms = new MemoryStream();
                await fichier.CopyToAsync(ms);
                return Json(d.EnregistrerPli(d.Session(r), JsonNode.Parse(form["pliGedOE"].ToString()), (fichier.FileName, ms.ToArray())));
            });

            // Référentiels, droits, personnes
            api.MapGet("/api/v2/domaines", (string code) => Data(d.Liste("domaines").Where(x => (string)x["code"] == code)));
            api.MapGet("/api/v1/espaceadherent/permissions/{numAdherent}", (string numAdherent) =>
            {
                var membre = d.MembrePar("numAdherent", numAdherent);
                return membre == null ? Erreur(404, "Adhérent inconnu.") : Json(membre["permissions"].DeepClone());
            });
            api.MapGet("/api/v3/personnes", (string bpu) => Data(d.Liste("personnes").Where(p => (string)p["bpu"] == bpu)));

            // Professionnels de santé
            api.MapGet("/api/v2/geolocalisation/categorie", () => Data(d.Liste("categories")));
            api.MapGet("/api/v2/geolocalisation/professionnelssante", (double latitude, double longitude, string code, string organisme, int? rayon) =>
            {
                var codes = (code ?? "").Split(',').Select(x => x.Trim()).ToArray();
                var trouves = d.Liste("professionnels")
                    .Where(p => (string)p["organisme"] == organisme && codes.Contains((string)p["code"]))
                    .Where(p => Donnees.DistanceKm(latitude, longitude, (double)p["Latitude"], (double)p["Longitude"]) <= (rayon ?? 10))
                    .OrderBy(p => Donnees.DistanceKm(latitude, longitude, (double)p["Latitude"], (double)p["Longitude"]));
                return Json(new JsonObject { ["professionnels"] = new JsonArray(trouves.Select(p => p.DeepClone()).ToArray()) });
            });

            // Prévoyance
            api.MapGet("/api/v1/prevoyance/decompte/{numAdherent}", (string numAdherent) =>
                Data(d.Liste("decaissements").Where(x => (string)x["sinistre"]?["numeroAdherent"] == numAdherent)));
            api.MapGet("/api/v1/prevoyance/decompte/{numAdherent}/pdf", (string numAdherent) =>
                Data(d.Liste("gedPrevoyance").Where(g => (string)g["numAdherent"] == numAdherent)));
        }

        private static IResult Json(JsonNode node) => Results.Content(node?.ToJsonString() ?? "{}", "application/json");

        private static IResult Data(IEnumerable<JsonNode> liste) => Json(new JsonObject { ["data"] = new JsonArray(liste.Select(x => x.DeepClone()).ToArray()) });

        private static IResult Erreur(int code, string message) =>
            Results.Content(new JsonObject { ["errorMessage"] = message }.ToJsonString(), "application/json", null, code);

        private static IResult PdfDe(string titre, IEnumerable<string> lignes) => Results.File(Pdf.Document(titre, lignes), "application/pdf");

        private static async Task<JsonNode> Corps(HttpRequest r)
        {
            using var lecteur = new StreamReader(r.Body);
            string texte = await lecteur.ReadToEndAsync();
            return string.IsNullOrWhiteSpace(texte) ? null : JsonNode.Parse(texte);
        }

        /// <summary>Envoi « par courriel » d'un document décrit par EnvoyerDocumentParEmailParamsOE.</summary>
        private static IResult EnvoyerGabarit(Donnees d, JsonNode corps, byte[] pdf)
        {
            var destinataires = corps?["destinataires"]?["principaux"]?.AsArray().Select(x => (string)x).Where(x => !string.IsNullOrEmpty(x)).ToList();
            if (destinataires == null || destinataires.Count == 0) return Erreur(400, "Aucun destinataire.");
            string objet = (string)corps["objet"] ?? (string)corps["valeursGabarit"]?["document.type"] ?? "Votre document";
            foreach (string a in destinataires)
            {
                d.Envoyer(a, objet, pdf);
            }
            return Json(new JsonObject { ["statut"] = "OK" });
        }

        /// <summary>Tri (« champ desc »), fenêtre [min, max[ et nombre total dans X-Total-Count.</summary>
        private static IResult Page(HttpContext c, IEnumerable<JsonNode> liste, string tri, int? min, int? max)
        {
            var tous = liste.ToList();
            if (!string.IsNullOrWhiteSpace(tri))
            {
                var parts = tri.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                Func<JsonNode, string> cle = x => x[parts[0]]?.ToString() ?? "";
                tous = parts.Length > 1 && parts[1].Equals("desc", StringComparison.OrdinalIgnoreCase)
                    ? tous.OrderByDescending(cle, StringComparer.Ordinal).ToList() : tous.OrderBy(cle, StringComparer.Ordinal).ToList();
            }
            c.Response.Headers["X-Total-Count"] = tous.Count.ToString(CultureInfo.InvariantCulture);
            int debut = Math.Max(0, min ?? 0);
            int fin = Math.Min(tous.Count, max ?? tous.Count);
            return Data(tous.Skip(debut).Take(Math.Max(0, fin - debut)));
        }
    }
}
