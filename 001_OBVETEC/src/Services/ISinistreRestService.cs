/*
 * Both calls look up a member number: one returns Decaissement entries, the other DocumentGED
 * entries.
 */
using OBVETEC.Entites.DocumentGED;
using OBVETEC.Entites.Sinistre;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OBVETEC.Services
{
    interface ISinistreRestService
    {
        Task<List<Decaissement>> GetDecaissementsAsync(string numAdherent);
        Task<List<DocumentGED>> GetDecomptesPrevoyance(string numAdherent);
    }
}
