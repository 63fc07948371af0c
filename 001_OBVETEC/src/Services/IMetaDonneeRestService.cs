/*
 * Two asynchronous reloads of reference data, each returning a list of Domaine entries.
 */
using OBVETEC.Entites.MetaDonnee;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OBVETEC.Services
{
    interface IMetaDonneeRestService
    {
        Task<List<Domaine>> RefreshDataTypesVoiesAsync();
        Task<List<Domaine>> RefreshDataBTQAsync();
    }
}
