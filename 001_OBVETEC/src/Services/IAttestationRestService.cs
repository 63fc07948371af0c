/*
 * Declares three asynchronous operations keyed by a member number string: listing AttestationOE
 * items, fetching one Document as a string, and sending one.
 */
using OBVETEC.Entites;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OBVETEC.Services
{
    interface IAttestationRestService
    {
        Task<List<AttestationOE>> GetAttestations(string numAdherent);
        Task<String> GetPDFAttestation(string numAdherent, Document document);
        Task<bool> SendAttestation(string numAdherent, Document document);
    }
}
