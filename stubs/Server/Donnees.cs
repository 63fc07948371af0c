// Données du remplaçant du serveur d'API (voir Program.cs) : chargées de data.json, modifiées en
// mémoire par les enregistrements ; les courriels partent dans {dossier}/outbox.
using System.Globalization;
using System.Text;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace OBVETEC.Server
{
    public class Donnees
    {
        private readonly JsonObject racine;
        private readonly Dictionary<string, JsonNode> sessions = new Dictionary<string, JsonNode>();
        private readonly object verrou = new object();
        public string Outbox { get; }

        public Donnees(string fichier, string dossier)
        {
            racine = JsonNode.Parse(File.ReadAllText(fichier)).AsObject();
            DatesRelatives(racine);
            Outbox = Path.Combine(dossier, "outbox");
            Directory.CreateDirectory(Outbox);
        }

        /// <summary>"@J-30" dans les données devient la date d'il y a 30 jours (aaaa-MM-jj).</summary>
        private static void DatesRelatives(JsonNode noeud)
        {
            if (noeud is JsonObject o)
            {
                foreach (var (cle, valeur) in o.ToList())
                {
                    if (valeur is JsonValue v && v.TryGetValue(out string s) && s.StartsWith("@J"))
                        o[cle] = DateTime.Today.AddDays(int.Parse(s.Substring(2), CultureInfo.InvariantCulture)).ToString("yyyy-MM-dd");
                    else
                        DatesRelatives(valeur);
                }
            }
            else if (noeud is JsonArray a)
            {
                foreach (var x in a) DatesRelatives(x);
            }
        }

        public JsonObject Racine => racine;

        public string Str(string cle) => (string)racine[cle];

        public JsonNode Copie(string cle) { lock (verrou) return racine[cle]?.DeepClone(); }

        public List<JsonNode> Liste(string cle) { lock (verrou) return racine[cle]?.AsArray().ToList() ?? new List<JsonNode>(); }

        public JsonNode MembrePar(string champ, string valeur) =>
            Liste("membres").FirstOrDefault(m => string.Equals((string)m[champ], valeur, StringComparison.OrdinalIgnoreCase));

        public JsonNode Connecter(string login, string mdp, out string jeton)
        {
            jeton = null;
            var membre = MembrePar("login", login);
            if (membre == null || mdp == null || (string)membre["motDePasse"] != mdp) return null;
            jeton = Guid.NewGuid().ToString("N");
            lock (verrou) sessions[jeton] = membre;
            return membre;
        }

        public JsonNode Session(HttpRequest r)
        {
            string entete = r.Headers.Authorization.ToString();
            if (!entete.StartsWith("Bearer ")) return null;
            lock (verrou) return sessions.TryGetValue(entete.Substring(7).Trim(), out var m) ? m : null;
        }

        public string Carrousel()
        {
            var xml = new XElement("carrousel", Liste("spinner").Select(s => new XElement("item",
                new XElement("image", (string)s["image"]),
                s["url"] == null ? null : new XElement("url", (string)s["url"]),
                s["start"] == null ? null : new XElement("start", (string)s["start"]),
                s["stop"] == null ? null : new XElement("stop", (string)s["stop"]))));
            return xml.ToString();
        }

        /// <summary>Le premier lieu de la table (code postal ou ville) que l'adresse nomme.</summary>
        public (double lat, double lng)? Geocoder(string adresse)
        {
            var mots = (adresse ?? "").Split(new[] { ' ', '+', ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Unlike the Google geocoder this stub imitates, nothing in the address is
            // interpreted: a table entry counts only if its adresse value equals one whole word of
            // the input, ignoring case. For example, "10 rue X, 75001 Paris" can match an entry
            // for 75001 or one for Paris, and whichever comes first in the table wins, not the
            // closest place.
            var lieu = Liste("geocodage").FirstOrDefault(g => mots.Contains((string)g["adresse"], StringComparer.OrdinalIgnoreCase));
            return lieu == null ? null : ((double)lieu["lat"], (double)lieu["lng"]);
        }

        public static double DistanceKm(double lat1, double lon1, double lat2, double lon2)
        {
            double r = Math.PI / 180;
            double a = Math.Pow(Math.Sin((lat2 - lat1) * r / 2), 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Pow(Math.Sin((lon2 - lon1) * r / 2), 2);
            return 6371 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
        }

        private JsonNode Personne(string bpu) => Liste("personnes").FirstOrDefault(p => (string)p["bpu"] == bpu);

        private static string NomDe(JsonNode p) => p == null ? "" : (string)p["prenom"] + " " + (string)p["nom"];

        public IEnumerable<string> LignesAttestation(string numAdherent, string bpu)
        {
            var membre = MembrePar("numAdherent", numAdherent);
            yield return "Adhérent n° " + numAdherent + " : " + NomDe(Personne((string)membre?["bpu"]));
            if (bpu != null) yield return "Bénéficiaire : " + NomDe(Personne(bpu));
            yield return "Fait le " + DateTime.Today.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        public static IEnumerable<string> LignesCarte(JsonNode carte)
        {
            yield return "Adhérent n° " + (string)carte["numeroAdherent"];
            foreach (var detail in carte["details"]?.AsArray() ?? new JsonArray())
            {
                yield return (string)detail["beneficiaire"]?["prenom"] + " " + (string)detail["beneficiaire"]?["nom"] + " : "
                    + string.Join(", ", (detail["colonnes"]?.AsArray() ?? new JsonArray()).Select(c => (string)c["nom"] + " " + (string)c["taux"]));
            }
        }

        public JsonNode DocumentJuridique(string type, string nomFichier) =>
            Liste("documentsJuridiques").FirstOrDefault(j => (string)j["type"] == type && (string)j["nomFichier"] == nomFichier);

        /// <summary>Fichier de la GED désigné par « idGed-idDocument ».</summary>
        public (JsonNode doc, JsonNode fichier) FichierGed(string code)
        {
            int i = code.LastIndexOf('-');
            if (i < 0) return (null, null);
            string idGed = code.Substring(0, i), idDocument = code.Substring(i + 1);
            foreach (var doc in Liste("ged").Concat(Liste("gedPrevoyance")).Where(g => (string)g["idGed"] == idGed))
            {
                var fichier = doc["fichiers"].AsArray().FirstOrDefault(f => (string)f["idDocument"] == idDocument);
                if (fichier != null) return (doc, fichier);
            }
            return (null, null);
        }

        /// <summary>Relevé PDF des décomptes choisis par « Ref_Adherent=…;Numero_Affiliation=…;… ».</summary>
        public byte[] Releve(string criteres)
        {
            var c = (criteres ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries)
                .Select(p => p.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0].Trim(), p => p[1].Trim());
            if (!c.TryGetValue("Numero_Affiliation", out string contrat)) return null;
            // Les décomptes GS (numéro, date de paiement, montants par ligne) se lisent comme les autres.
            var decomptes = Liste("decomptes")
                .Select(x => (contrat: (string)x["numContrat"], facture: (string)x["numFacture"], date: (string)x["dateDecompte"], montant: (string)x["montantTotalRemboursementRC"]))
                .Concat(Liste("decomptesGS").Select(x => (contrat: (string)x["numContrat"], facture: (string)x["numDecompte"], date: (string)x["dtPaiement"],
                    montant: x["detailDecomptes"].AsArray().Sum(l => (double)l["montantRC"]).ToString("0.00", CultureInfo.InvariantCulture))))
                .Where(x => x.contrat == contrat);
            if (c.TryGetValue("Num_Facture", out string facture))
            {
                decomptes = decomptes.Where(x => x.facture == facture);
            }
            else if (c.TryGetValue("Date_Debut_Paiement", out string debut) && c.TryGetValue("Date_Fin_Paiement", out string fin))
            {
                DateTime d1 = DateTime.ParseExact(debut, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                DateTime d2 = DateTime.ParseExact(fin, "dd-MM-yyyy", CultureInfo.InvariantCulture);
                decomptes = decomptes.Where(x => Criteres.Date(x.date) is DateTime d && d >= d1 && d <= d2);
            }
            else
            {
                return null;
            }
            var lignes = decomptes.OrderBy(x => x.date)
                .Select(x => x.date + "  facture " + x.facture + "  remboursé " + x.montant + " EUR").ToList();
            if (lignes.Count == 0) lignes.Add("Aucun remboursement sur la période.");
            return Pdf.Document("Relevé de remboursements - adhérent " + c.GetValueOrDefault("Ref_Adherent"), lignes);
        }

        public JsonObject EnregistrerCoordonnee(JsonNode coordonnee)
        {
            string bpu = (string)coordonnee?["refCoordonnee"]?["bpu"], type = (string)coordonnee?["refCoordonnee"]?["type"];
            if (bpu == null || type == null) return new JsonObject { ["error"] = "Coordonnée sans référence." };
            var adresse = coordonnee["coordonneeMediatique"]?["adressePostale"];
            if (adresse != null && !Regex.IsMatch((string)adresse["codePostal"] ?? "", "^[0-9]{5}$"))
                return new JsonObject { ["error"] = "Code postal invalide." };
            // La mutuelle active la coordonnée enregistrée ; une valeur vide la désactive.
            var media = coordonnee["coordonneeMediatique"];
            string valeur = (string)media?["numero"]?["numero"] ?? (string)media?["valeur"]?["valeur"] ?? (adresse != null ? "adresse" : null);
            coordonnee = coordonnee.DeepClone();
            coordonnee["active"] = !string.IsNullOrWhiteSpace(valeur);
            // Le type de voie et l'indice de répétition arrivent par leur libellé : la mutuelle garde
            // la référence correspondante de ses propres listes.
            var postale = coordonnee["coordonneeMediatique"]?["adressePostale"];
            foreach (var (champ, domaine) in new[] { ("typeVoie", "TVOI"), ("typeBisVoie", "TBVO") })
            {
                var meta = Liste("domaines").Where(x => (string)x["code"] == domaine).SelectMany(x => x["metaDonnees"].AsArray())
                    .FirstOrDefault(m => (string)m["libLong"] == (string)postale?[champ]);
                if (meta != null) postale[champ] = (string)meta["reference"];
            }
            lock (verrou)
            {
                var liste = racine["coordonnees"].AsArray();
                var ancienne = liste.FirstOrDefault(x => (string)x["refCoordonnee"]?["bpu"] == bpu && (string)x["refCoordonnee"]?["type"] == type);
                if (ancienne != null) liste.Remove(ancienne);
                liste.Add(coordonnee);
            }
            return new JsonObject { ["statut"] = "OK" };
        }

        private JsonObject NouvelleDemande(JsonNode membre, string type, string objet, string libelle, string texte, IEnumerable<string> bpus)
        {
            var demande = new JsonObject
            {
                ["id"] = "D" + DateTime.Now.ToString("yyyyMMddHHmmssfff"),
                ["dateOuverture"] = DateTime.Now.ToString("yyyy-MM-dd'T'HH:mm:ss"),
                ["bpu"] = new JsonArray(bpus.Where(b => b != null).Select(b => (JsonNode)b).ToArray()),
                ["numeroAdherent"] = (string)membre["numAdherent"],
                ["type"] = type,
                ["objet"] = objet,
                ["libelle"] = libelle,
                ["origine"] = "APP_MOBILE",
                ["statut"] = "EN_ATTENTE",
                ["texte"] = texte
            };
            lock (verrou) racine["demandes"].AsArray().Add(demande);
            return demande;
        }

        public JsonObject EnregistrerEchange(JsonNode membre, JsonNode echange)
        {
            if (string.IsNullOrWhiteSpace((string)echange?["objet"]) || echange["messages"] == null)
                return new JsonObject { ["error"] = "Échange incomplet." };
            string texte = string.Join("\n", echange["messages"].AsArray().Select(m => (string)m["texte"]));
            string type = (string)echange["type"];
            string libelle = (string)Copie("typesDemande")?[type ?? ""] ?? type;
            var demande = NouvelleDemande(membre, type, (string)echange["objet"], libelle, texte, new[] { (string)echange["bpuPersonne"] });
            return new JsonObject { ["statut"] = "OK", ["id"] = (string)demande["id"] };
        }

        public JsonObject EnregistrerPli(JsonNode membre, JsonNode pli, (string nom, byte[] contenu)? fichier)
        {
            var documents = pli?["documents"]?.AsArray();
            if (documents == null || documents.Count == 0) return new JsonObject { ["error"] = "Pli sans document." };
            if (fichier != null)
            {
                string dossier = Path.Combine(Path.GetDirectoryName(Outbox), "plis");
                Directory.CreateDirectory(dossier);
                File.WriteAllBytes(Path.Combine(dossier, (string)pli["idFluxDepot"] + "-" + Path.GetFileName(fichier.Value.nom)), fichier.Value.contenu);
            }
            string typeDoc = (string)documents[0]["typeDocument"];
            var demande = NouvelleDemande(membre, "TRANSMISSION_DOCUMENT", typeDoc, "Transmission d'un justificatif",
                (string)documents[0]["nomFichier"], documents.Select(x => (string)x["bpu"]).Distinct());
            return new JsonObject { ["statut"] = "OK", ["id"] = (string)demande["id"] };
        }

        /// <summary>Écrit le courriel et sa pièce jointe PDF (message MIME) dans l'outbox.</summary>
        public void Envoyer(string destinataire, string objet, byte[] pdf)
        {
            string frontiere = "obvetec-" + Guid.NewGuid().ToString("N");
            var eml = new StringBuilder()
                .Append("To: ").Append(destinataire).Append("\r\n")
                .Append("Subject: =?utf-8?B?").Append(Convert.ToBase64String(Encoding.UTF8.GetBytes(objet ?? ""))).Append("?=\r\n")
                .Append("MIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"").Append(frontiere).Append("\"\r\n\r\n")
                .Append("--").Append(frontiere).Append("\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n")
                .Append("Veuillez trouver votre document en pièce jointe.\r\n")
                .Append("--").Append(frontiere).Append("\r\nContent-Type: application/pdf; name=\"document.pdf\"\r\n")
                .Append("Content-Disposition: attachment; filename=\"document.pdf\"\r\nContent-Transfer-Encoding: base64\r\n\r\n")
                .Append(Convert.ToBase64String(pdf, Base64FormattingOptions.InsertLineBreaks)).Append("\r\n--").Append(frontiere).Append("--\r\n");
            File.WriteAllText(Path.Combine(Outbox, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".eml"), eml.ToString());
        }
    }

    /// <summary>
    /// Filtre « criteres » de l'API : conditions « champ=’valeur’ », « champ&gt;=jj/mm/aaaa »,
    /// « champ&lt;=jj/mm/aaaa » jointes par « and » ; le champ peut être un chemin (refCoordonnee.bpu).
    /// </summary>
    public static class Criteres
    {
        private static readonly Dictionary<string, string> alias = new Dictionary<string, string> { ["dateTraitement"] = "dateDecompte" };

        public static IEnumerable<JsonNode> Filtrer(IEnumerable<JsonNode> liste, string criteres)
        {
            var conditions = Regex.Split(criteres ?? "", @"\s+and\s+", RegexOptions.IgnoreCase)
                .Select(c => Regex.Match(c.Trim(), @"^([\w\.]+)\s*(>=|<=|=)\s*'?([^']*)'?$")).ToList();
            if (conditions.Count == 0 || conditions.Any(m => !m.Success)) return Enumerable.Empty<JsonNode>();
            return liste.Where(x => conditions.All(m => Vrai(x, m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value)));
        }

        private static bool Vrai(JsonNode x, string champ, string op, string valeur)
        {
            JsonNode v = x;
            foreach (string p in (alias.GetValueOrDefault(champ) ?? champ).Split('.')) v = v?[p];
            string texte = v?.ToString();
            if (op == "=") return texte == valeur;
            DateTime? a = Date(texte), b = Date(valeur);
            return a != null && b != null && (op == ">=" ? a >= b : a <= b);
        }

        public static DateTime? Date(string s) =>
            DateTime.TryParseExact(s, new[] { "yyyy-MM-dd", "dd/MM/yyyy", "yyyy-MM-dd'T'HH:mm:ss" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out var d) ? d : null;
    }
}
