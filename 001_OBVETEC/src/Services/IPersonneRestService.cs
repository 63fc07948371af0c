/*
 * Reads one Personne, looked up by the given bpu string.
 */
using OBVETEC.Entites.Personne;
using System.Threading.Tasks;

namespace OBVETEC.Services
{
    interface IPersonneRestService
    {
        Task<Personne> consulterPersonne(string bpu);
    }
}
