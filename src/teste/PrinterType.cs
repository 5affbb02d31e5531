namespace teste
{
    /// <summary>
    /// Zero is no type, so default(PrinterType) names neither kind.
    /// </summary>
    public enum PrinterType
    {
        Network = 1,
        USB = 2
    }
}
