/*
 * Describes a document shown to the user: label, code, millesime, affiliation and beneficiary
 * fields, plus boolean flags telling which kind it is. Nothing in this class links the Is* flags,
 * so callers must set them, and several could be true at once.
 */
using System;

namespace OBVETEC.Entites {
    public class Document {
        public string Libelle { get; set; }
        public string Code { get; set; }
        public string Millesime { get; set; }
        public string NumeroAffiliation { get; set; }
        public string NomPrenomBeneficiaire { get; set; }
        public string BpuBeneficiaire { get; set; }
        public string TypeDocumentJuridique { get; set; }
        public string LibelleTypeDocumentJuridique { get; set; }

        //Type Document
        public bool IsAttestation { get; set; }
        public bool IsAttestationAvecBeneficaires { get; set; }
        public bool IsAvisEcheance { get; set; }
        public bool IsDecomptePrevoyance { get; set; }
        public bool IsDocumentJuridique { get; set; }
        public bool IsStatuts { get; set; }
        public bool IsAppelCotisation { get; set; }

    }
}
