using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace OBVETEC.Entites.Coordonnee
{
    /// <summary>
    /// Coordonnée d'une personne : un courriel, un téléphone ou une adresse postale, selon le
    /// média lu (coordonneeMediatique).
    /// </summary>
    public class Coordonnee
    {
        public RefCoordonnee refCoordonnee { get; set; }
        public bool active { get; set; }
        public CoordonneeMediatique coordonneeMediatique { get; set; }
        public bool mutationProfessionnelle { get; set; }
        public string employeur { get; set; }
        public string departementMutation { get; set; }

        /// <summary>
        /// Retire les espaces autour des valeurs lues.
        /// </summary>
        public void Clean()
        {
            if (coordonneeMediatique is Email email && email.valeur?.valeur != null)
            {
                email.valeur.valeur = email.valeur.valeur.Trim();
            }
            else if (coordonneeMediatique is Telephone telephone && telephone.numero?.numero != null)
            {
                telephone.numero.numero = telephone.numero.numero.Trim();
            }
        }
    }

    public class RefCoordonnee
    {
        public string bpu { get; set; }
        public string type { get; set; }
    }

    /// <summary>
    /// Média d'une coordonnée ; à la lecture, le type vient des champs présents
    /// (valeur : Email, numero : Telephone, adressePostale : Adresse).
    /// </summary>
    [JsonConverter(typeof(CoordonneeMediatiqueConverter))]
    public abstract class CoordonneeMediatique
    {
    }

    public class Email : CoordonneeMediatique
    {
        public int qualite { get; set; }
        public AdresseEmail valeur { get; set; }
    }

    public class AdresseEmail
    {
        public string valeur { get; set; }
    }

    public class Telephone : CoordonneeMediatique
    {
        public int qualite { get; set; }
        public NumeroTelephone numero { get; set; }
    }

    public class NumeroTelephone
    {
        public string numero { get; set; }
    }

    public class Adresse : CoordonneeMediatique
    {
        public string codePays { get; set; }
        public AdressePostale adressePostale { get; set; }
        public string ligne2 { get; set; }
        public string ligne3 { get; set; }
        public string ligne4 { get; set; }
        public string ligne5 { get; set; }
        public string ligne6 { get; set; }
    }

    public class AdressePostale
    {
        public int numVoie { get; set; }
        public string nomVoie { get; set; }
        public string typeVoie { get; set; }
        public string typeBisVoie { get; set; }
        public string codePostal { get; set; }
        public string libelleAcheminement { get; set; }
        public string cplAdr2 { get; set; }
        public string cplAdr3 { get; set; }
        public string cplAdr5 { get; set; }
    }

    public class CoordonneeMediatiqueConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(CoordonneeMediatique);

        public override bool CanWrite => false;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            JObject objet = JObject.Load(reader);
            CoordonneeMediatique media;
            if (objet["adressePostale"] != null)
            {
                media = new Adresse();
            }
            else if (objet["numero"] != null)
            {
                media = new Telephone();
            }
            else
            {
                media = new Email();
            }
            serializer.Populate(objet.CreateReader(), media);
            return media;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }
    }
}
