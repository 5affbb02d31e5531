/*
 * Holds a manufacturer's numeric identifier and its name.
 */
using System.Runtime.CompilerServices;
using log4net;

namespace teste
{
    public class ManufacturerVO
    {
        public long ManufacturerID;
        public string ManufacturerName;
    }
}
