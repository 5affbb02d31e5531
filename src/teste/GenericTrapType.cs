/*
 * SNMPv1 generic trap codes 0 to 6, valued as the protocol encodes them.
 */
using System.Xml.Serialization;

namespace teste
{	
  	public enum GenericTrapType
    {
		ColdStart				= 0,
		WarmStart				= 1,
		LinkDown				= 2,
		LinkUp					= 3,
		AuthenticationFailure	= 4,
		EgpNeighborLoss			= 5,
		EnterpriseSpecific		= 6
  	}
}
