/*
 * Declares asynchronous retrieval of a Coordonnee list by bpu string, and two save calls that each
 * return a Coordonnee.
 */
using OBVETEC.Entites.Coordonnee;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OBVETEC.Services
{
    interface ICoordonneeRestService
    {
        Task<List<Coordonnee>> GetCoordonneesByBpuPersonneCriteres(string bpuPersonne);
        Task<Coordonnee> SaveCoordonnee(Coordonnee coordonnee);
        Task<Coordonnee> SaveAdressePostale(Coordonnee coordonnee);
    }
}
