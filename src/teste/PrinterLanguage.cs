/*
 * Printer command language, where zero means unknown and PJL is the only other value.
 */
namespace teste
{
    public enum PrinterLanguage
    {
        Unknown = 0,
        PJL = 1
    }
}
