/*
 * Lists the tracked requests (Demande) filed under one member number.
 */
using OBVETEC.Entites.Suivi;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OBVETEC.Services
{
    interface ISuiviDemandesRestService
    {
        Task<List<Demande>> GetDemandesByNumAdherent(string numAdherent);
    }
}
