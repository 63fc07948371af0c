/*
 * Posts a PliGedOE on its own or with a Xamarin.Essentials FileResult attached, answering a bool.
 */
using OBVETEC.Entites;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace OBVETEC.Services
{
    public interface IWebTransfertRestService
    {
        Task<bool> PostPliGed(PliGedOE pliGedOE);
        Task<bool> PostPliGed(PliGedOE pliGedOE, FileResult file);
    }
}
