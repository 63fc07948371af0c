/*
 * Health-professional search: turns an address into a map Position, lists the professional codes,
 * and fetches results around a latitude and longitude.
 */
using OBVETEC.Entites;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms.Maps;

namespace OBVETEC.Services
{
    interface IProfessionnelSanteRestService
    {
        Task<Position> getPositionFromAdress(string adresse);
        Task<List<CodeProfessionnelSante>> listerCodesProfessionnelsSante();
        /// <summary>
        /// rayon is nullable, so a call may leave the radius out.
        /// </summary>
        Task<List<ProSantePageItem>> recupererProfessionnelsSanteAsync(string numAdherent, bool showOnlyItelis, Double latitude, Double longitude, List<string> codesProfessionnelsSante, int? rayon, bool isAlmerys, bool isItelis, bool isSanteClair);
    }
}
