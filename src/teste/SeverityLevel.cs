namespace teste
{
    /// <summary>
    /// Values of the Printer MIB (prtAlertSeverityLevel).
    /// </summary>
    public enum SeverityLevel
    {
        Other = 1,
        Critical = 3,
        Warning = 4,
        WarningBinaryChangeEvent = 5
    }
}
