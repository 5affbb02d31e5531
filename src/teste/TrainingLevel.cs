namespace teste
{
    /// <summary>
    /// Values of the Printer MIB (prtAlertTrainingLevel).
    /// </summary>
    public enum TrainingLevel
    {
        Other = 1,
        Unknown = 2,
        Untrained = 3,
        Trained = 4,
        FieldService = 5,
        Management = 6,
        NoInterventionRequired = 7
    }
}
