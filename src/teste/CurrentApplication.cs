/*
 * Numbers the applications 1 to 6 explicitly, leaving zero unassigned.
 */
using System.Resources;

namespace teste
{
    public enum CurrentApplication
    {
    	LocalAdminTool = 1,
		LinkService = 2,
		NetClientService = 3,
		UpdaterService = 4,
		UpdaterGuardianService = 5,
		OIDAnalyzer = 6
    }

}
