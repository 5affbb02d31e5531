using System;

namespace teste
{
    /// <summary>
    /// A saved configuration. Only one per type is in use at a time.
    /// </summary>
    public class ConfigurationVO
    {
        public long ConfigurationID;
        public ConfigType Type;
        public bool InUse;
        public DateTime CreateDate = DateTime.Now;
    }
}
