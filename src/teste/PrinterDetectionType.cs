/*
 * Records whether a printer was registered by hand or found by detection.
 */
namespace teste
{
    public enum PrinterDetectionType
    {
        ManuallyRegistered = 0,
        AutomaticallyDetected = 1
    }
}
