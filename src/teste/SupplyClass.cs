namespace teste
{
    /// <summary>
    /// Values of the Printer MIB (prtMarkerSuppliesClass).
    /// </summary>
    public enum SupplyClass
    {
        Other = 1,
        SupplyThatIsConsumed = 3,
        ReceptacleThatIsFilled = 4
    }
}
