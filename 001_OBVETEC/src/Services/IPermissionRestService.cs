/*
 * Fetches a member's permissions as a dictionary from string keys to untyped values.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace OBVETEC.Services
{
    interface IPermissionRestService
    {
        Task<Dictionary<string, Object>> GetPermissionsList(string numAdherent);
    }
}
