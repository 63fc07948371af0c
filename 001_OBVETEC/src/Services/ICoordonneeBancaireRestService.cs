/*
 * Declares one asynchronous lookup that returns a list of CoordonneeBancaire for a bpu string.
 */
using OBVETEC.Entites.CoordonneeBancaire;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OBVETEC.Services
{
    interface ICoordonneeBancaireRestService
    {
        Task<List<CoordonneeBancaire>> GetCoordonneesBancaireByBpuPersonne(string bpuPersonne);
    }
}
