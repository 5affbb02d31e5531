/*
 * Result of checking a printer. Zero means the printer is available, and each other value names
 * the one reason it could not be read.
 */
namespace teste
{
    public enum PrinterCommunicationStatus
    {
        PrinterAvailable = 0,
        InvalidDNSName = 1,
        InvalidIPAddress = 2,
        SnmpAuthenticationFailure = 3,
        ManufacturerIsEmpty = 4,
        ManufacturerIsNotImplemented = 5,
        ModelIsEmpty = 6,
        PrinterModelIsNotImplemented = 7,
        SerialNumberIsEmpty = 8,
        ExistsDifferentPrinterAtAddress = 9,
        ThereAnotherPrinterWithTheSameMacAddress = 10,
        USBCaptureFailure = 11
    }
}
