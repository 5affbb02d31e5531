/*
 * Device compatibility states, where 0, the default, means not tested yet.
 */
namespace teste
{
    public enum HomologationStatus
    {
        NotTestedYet = 0,
        Approved = 1,
        NotCompatible = 2
    }
}
