namespace teste
{
    /// <summary>
    /// Values of the Printer MIB (prtMarkerSuppliesSupplyUnit and the capacity units of the input
    /// table).
    /// </summary>
    public enum SupplyUnit
    {
        Other = 1,
        Unknown = 2,
        TenThousandthsOfInches = 3,
        Micrometers = 4,
        Impressions = 7,
        Sheets = 8,
        Hours = 11,
        ThousandthsOfOunces = 12,
        TenthsOfGrams = 13,
        HundrethsOfFluidOunces = 14,
        TenthsOfMilliliters = 15,
        Feet = 16,
        Meters = 17,
        Items = 18,
        Percent = 19
    }
}
