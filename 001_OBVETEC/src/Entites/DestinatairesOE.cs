/*
 * Sorts email recipients into three groups: primary, carbon-copy and blind-carbon-copy lists.
 */
using System.Collections.Generic;
namespace OBVETEC.Entites
{
    public class DestinatairesOE
    {
        public List<string> enCC { get; set; }
        public List<string> enCCI { get; set; }
        public List<string> principaux { get; set; }
    }
}
