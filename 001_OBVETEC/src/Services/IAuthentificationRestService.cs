/*
 * Declares one asynchronous method that takes username and mdp strings and returns a string.
 */
using System;
using System.Threading.Tasks;

namespace OBVETEC.Services
{
    interface IAuthentificationRestService
    {
        Task<String> authentifier(string username, string mdp);
    }
}
