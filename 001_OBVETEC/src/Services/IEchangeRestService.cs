/*
 * Posts an exchange, plain or enriched, answering a bool, and reads request types as a
 * string-to-string dictionary.
 */
using OBVETEC.Entites;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OBVETEC.Services
{
    interface IEchangeRestService
    {
        Task<bool> PostEchangeAsync(EchangeOE echangeOE);
        Task<bool> PostEchangeGrasSavoyeAsync(EchangeEnrichi echangeOE);
        Task<Dictionary<string, string>> consulterTypeDemande();
    }
}
