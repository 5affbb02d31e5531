using System;

namespace teste
{
    /// <summary>
    /// Summary description for AgentParameters.
    /// </summary>
    public interface IAgentParameters
    {
        /// <summary>
        /// All parameters must implement this method.
        /// </summary>
        /// <returns></returns>
        bool Valid();
        /// <summary>
        ///  This method initializes properties of the packet with the
        ///	 parameters. This is required to initialize certain properties
        ///	 of the packet that wil be common to all types of parameters
        /// </summary>
        /// <param name="packet"></param>
        void InitializePacket(SnmpPacket packet);

        /// <summary>
        /// Clone returns object, so callers cast back to the concrete parameter type. Version tells
        /// which SNMP version these parameters target.
        /// </summary>
        object Clone();
        SnmpVersion Version { get; }
    }
}
