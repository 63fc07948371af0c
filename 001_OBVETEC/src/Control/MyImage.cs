using System;
using Xamarin.Forms;

namespace OBVETEC.Control
{
    /// <summary>
    /// Image dont la plateforme fournit les octets PNG affichés (GetBytes).
    /// </summary>
    public class MyImage : Image
    {
        public Func<byte[]> GetBytes { get; set; }
    }
}
