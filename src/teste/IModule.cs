/*
 * Returns the Spring XML resources a module contributes.
 */
namespace teste
{
    public interface IModule
    {
        string[] GetAllSpringXml();
    }
}
