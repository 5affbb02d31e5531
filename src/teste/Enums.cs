using System;
using System.CodeDom.Compiler;
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;

namespace teste
{
    public enum JSONMappingType {
        [Display(Name = "Counter", ResourceType = typeof(Language))]
        Counter = 0,
        [Display(Name = "Supply", ResourceType = typeof(Language))]
        Supply = 1,
        [Display(Name = "Event", ResourceType = typeof(Language))]
        Event = 2
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1038.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace="http://ws.dorvera.example/")]
    public enum LogRequestStatus {
        
        Pending,
        
        Processed,
    }

    public enum MIBAlertCode {
        
        [Display(Name = "OnlinePrinter", ResourceType = typeof(Language))]
        PowerUP1 = -1,

        [Display(Name = "UnknownAlert", ResourceType = typeof(Language))]
        Other = 1,
        [Display(Name = "UnknownAlert", ResourceType = typeof(Language))]
        Unknown = 2,
        [Display(Name = "CoverOpen", ResourceType = typeof(Language))]
        CoverOpen = 3,
        [Display(Name = "CoverClosed", ResourceType = typeof(Language))]
        CoverClosed = 4,
        [Display(Name = "InterlockOpen", ResourceType = typeof(Language))]
        InterlockOpen = 5,
        [Display(Name = "InterlockClosed", ResourceType = typeof(Language))]
        InterlockClosed = 6,
        [Display(Name = "ConfigurationChange", ResourceType = typeof(Language))]
        ConfigurationChange = 7,
        [Display(Name = "PaperJam", ResourceType = typeof(Language))]
        Jam = 8,
        [Display(Name = "SubunitMissing", ResourceType = typeof(Language))]
        SubunitMissing = 9,
        [Display(Name = "SubunitLifeAlmostOver", ResourceType = typeof(Language))]
        SubunitLifeAlmostOver = 10,
        [Display(Name = "SubunitLifeOver", ResourceType = typeof(Language))]
        SubunitLifeOver = 11,
        [Display(Name = "SubunitAlmostEmpty", ResourceType = typeof(Language))]
        SubunitAlmostEmpty = 12,
        [Display(Name = "SubunitEmpty", ResourceType = typeof(Language))]
        SubunitEmpty = 13,
        [Display(Name = "SubunitAlmostFull", ResourceType = typeof(Language))]
        SubunitAlmostFull = 14,
        [Display(Name = "SubunitFull", ResourceType = typeof(Language))]
        SubunitFull = 15,
        [Display(Name = "SubunitNearLimit", ResourceType = typeof(Language))]
        SubunitNearLimit = 16,
        [Display(Name = "SubunitAtLimit", ResourceType = typeof(Language))]
        SubunitAtLimit = 17,

        [Display(Name = "SubunitOpened", ResourceType = typeof(Language))]
        SubunitOpened = 18,
        [Display(Name = "SubunitClosed", ResourceType = typeof(Language))]
        SubunitClosed = 19,
        [Display(Name = "SubunitTurnedOn", ResourceType = typeof(Language))]
        SubunitTurnedOn = 20,
        [Display(Name = "SubunitTurnedOff", ResourceType = typeof(Language))]
        SubunitTurnedOff = 21,
        [Display(Name = "SubunitTurnedOff", ResourceType = typeof(Language))]
        SubunitOffline = 22,

        [Display(Name = "SubunitAdded", ResourceType = typeof(Language))]
        SubunitAdded = 25,
        [Display(Name = "SubunitRemoved", ResourceType = typeof(Language))]
        SubunitRemoved = 26,
        [Display(Name = "SubunitResourceAdded", ResourceType = typeof(Language))]
        SubunitResourceAdded = 27,
        [Display(Name = "SubunitResourceRemoved", ResourceType = typeof(Language))]
        SubunitResourceRemoved = 28,
        [Display(Name = "SubunitRecoverableFailure", ResourceType = typeof(Language))]
        SubunitRecoverableFailure = 29,
        [Display(Name = "SubunitUnrecoverableFailure", ResourceType = typeof(Language))]
        SubunitUnrecoverableFailure = 30,
        [Display(Name = "SubunitRecoverableStorageError", ResourceType = typeof(Language))]
        SubunitRecoverableStorageError = 31,
        [Display(Name = "SubunitUnrecoverableStorageError", ResourceType = typeof(Language))]
        SubunitUnrecoverableStorageError = 32,
        [Display(Name = "SubunitMotorFailure", ResourceType = typeof(Language))]
        SubunitMotorFailure = 33,
        [Display(Name = "SubunitMemoryExhausted", ResourceType = typeof(Language))]
        SubunitMemoryExhausted = 34,
        [Display(Name = "SubunitUnderTemperature", ResourceType = typeof(Language))]
        SubunitUnderTemperature = 35,
        [Display(Name = "SubunitOverTemperature", ResourceType = typeof(Language))]
        SubunitOverTemperature = 36,
        [Display(Name = "SubunitTimingFailure", ResourceType = typeof(Language))]
        SubunitTimingFailure = 37,
        [Display(Name = "SubunitThermistorFailure", ResourceType = typeof(Language))]
        SubunitThermistorFailure = 38,

        [Display(Name = "DoorOpen", ResourceType = typeof(Language))]
        DoorOpen = 501,
        [Display(Name = "DoorClosed", ResourceType = typeof(Language))]
        DoorClosed = 502,
        [Display(Name = "OnlinePrinter", ResourceType = typeof(Language))]
        PowerUp = 503,
        [Display(Name = "OfflinePrinter", ResourceType = typeof(Language))]
        PowerDown = 504,
        [Display(Name = "PrinterNetworkReset", ResourceType = typeof(Language))]
        PrinterNMSReset = 505,
        [Display(Name = "PrinterManualReset", ResourceType = typeof(Language))]
        PrinterManualReset = 506,
        [Display(Name = "PrinterReadyToPrint", ResourceType = typeof(Language))]
        PrinterReadyToPrint = 507,

        [Display(Name = "InputTrayMissing", ResourceType = typeof(Language))]
        InputMediaTrayMissing = 801,
        [Display(Name = "InputTrayPaperSizeChange", ResourceType = typeof(Language))]
        InputMediaSizeChange = 802,
        [Display(Name = "InputTrayLoadChange", ResourceType = typeof(Language))]
        InputMediaWeightChange = 803,
        [Display(Name = "InputTrayPaperTypeChange", ResourceType = typeof(Language))]
        InputMediaTypeChange = 804,
        [Display(Name = "InputTrayColorChange", ResourceType = typeof(Language))]
        InputMediaColorChange = 805,
        [Display(Name = "InputTrayFormPartsChange", ResourceType = typeof(Language))]
        InputMediaFormPartsChange = 806,
        [Display(Name = "InputTrayPaperLow", ResourceType = typeof(Language))]
        InputMediaSupplyLow = 807,
        [Display(Name = "InputTrayPaperEmpty", ResourceType = typeof(Language))]
        InputMediaSupplyEmpty = 808,
        [Display(Name = "InputTrayChangeNeed", ResourceType = typeof(Language))]
        InputMediaChangeRequest = 809,
        [Display(Name = "InputTrayManualInputNeed", ResourceType = typeof(Language))]
        InputManualInputRequest = 810,
        [Display(Name = "InputTrayPositionFailure", ResourceType = typeof(Language))]
        InputTrayPositionFailure = 811,
        [Display(Name = "InputTrayPositionFailure", ResourceType = typeof(Language))]
        InputTrayElevationFailure = 812,
        [Display(Name = "InputTrayUnsupportedPaperSize", ResourceType = typeof(Language))]
        InputCannotFeedSizeSelected = 813,

        [Display(Name = "OutputTrayMissing", ResourceType = typeof(Language))]
        OutputMediaTrayMissing = 901,
        [Display(Name = "OutputTrayAlmostFull", ResourceType = typeof(Language))]
        OutputMediaTrayAlmostFull = 902,
        [Display(Name = "OutputTrayFull", ResourceType = typeof(Language))]
        OutputMediaTrayFull = 903,
        [Display(Name = "OutputTraySelectFailure", ResourceType = typeof(Language))]
        OutputMailboxSelectFailure = 904,

        [Display(Name = "FuserUnderTemperature", ResourceType = typeof(Language))]
        MarkerFuserUnderTemperature = 1001,
        [Display(Name = "FuserOverTemperature", ResourceType = typeof(Language))]
        MarkerFuserOverTemperature = 1002,
        [Display(Name = "FuserTimingFailure", ResourceType = typeof(Language))]
        MarkerFuserTimingFailure = 1003,
        [Display(Name = "FuserThermistorFailure", ResourceType = typeof(Language))]
        MarkerFuserThermistorFailure = 1004,
        [Display(Name = "PrinterAdjustingPrintQuality", ResourceType = typeof(Language))]
        MarkerAdjustingPrintQuality = 1005,

        [Display(Name = "NoToner", ResourceType = typeof(Language))]
        MarkerTonerEmpty = 1101,
        [Display(Name = "NoInk", ResourceType = typeof(Language))]
        MarkerInkEmpty = 1102,
        [Display(Name = "NoPrintRibbon", ResourceType = typeof(Language))]
        MarkerPrintRibbonEmpty = 1103,
        [Display(Name = "TonerAlmostEmpty", ResourceType = typeof(Language))]
        MarkerTonerAlmostEmpty = 1104,
        [Display(Name = "InkAlmostEmpty", ResourceType = typeof(Language))]
        MarkerInkAlmostEmpty = 1105,
        [Display(Name = "PrintRibbonAlmostEmpty", ResourceType = typeof(Language))]
        MarkerPrintRibbonAlmostEmpty = 1106,
        [Display(Name = "WasteTonerReceptacleAlmostFull", ResourceType = typeof(Language))]
        MarkerWasteTonerReceptacleAlmostFull = 1107,
        [Display(Name = "WasteInkReceptacleAlmostFull", ResourceType = typeof(Language))]
        MarkerWasteInkReceptacleAlmostFull = 1108,
        [Display(Name = "WasteTonerReceptacleFull", ResourceType = typeof(Language))]
        MarkerWasteTonerReceptacleFull = 1109,
        [Display(Name = "WasteInkReceptacleFull", ResourceType = typeof(Language))]
        MarkerWasteInkReceptacleFull = 1110,
        [Display(Name = "CylinderLifeAlmostOver", ResourceType = typeof(Language))]
        MarkerOpcLifeAlmostOver = 1111,
        [Display(Name = "CylinderLifeOver", ResourceType = typeof(Language))]
        MarkerOpcLifeOver = 1112,
        [Display(Name = "DeveloperAlmostEmpty", ResourceType = typeof(Language))]
        MarkerDeveloperAlmostEmpty = 1113,
        [Display(Name = "NoDeveloper", ResourceType = typeof(Language))]
        MarkerDeveloperEmpty = 1114,
        [Display(Name = "TonerCartridgeMissing", ResourceType = typeof(Language))]
        MarkerTonerCartridgeMissing = 1115,

        [Display(Name = "TrayMissing", ResourceType = typeof(Language))]
        MediaPathMediaTrayMissing = 1301,
        [Display(Name = "TrayAlmostFull", ResourceType = typeof(Language))]
        MediaPathMediaTrayAlmostFull = 1302,
        [Display(Name = "TrayFull", ResourceType = typeof(Language))]
        MediaPathMediaTrayFull = 1303,
        [Display(Name = "CannotDuplexPaperTypeSelected", ResourceType = typeof(Language))]
        MediaPathCannotDuplexMediaSelected = 1304,

        [Display(Name = "InterpreterMemoryIncrease", ResourceType = typeof(Language))]
        InterpreterMemoryIncrease = 1501,
        [Display(Name = "InterpreterMemoryDecrease", ResourceType = typeof(Language))]
        InterpreterMemoryDecrease = 1502,
        [Display(Name = "CartridgeAdded", ResourceType = typeof(Language))]
        InterpreterCartridgeAdded = 1503,
        [Display(Name = "CartridgeDeleted", ResourceType = typeof(Language))]
        InterpreterCartridgeDeleted = 1504,
        [Display(Name = "InterpreterResourceAdded", ResourceType = typeof(Language))]
        InterpreterResourceAdded = 1505,
        [Display(Name = "InterpreterResourceDeleted", ResourceType = typeof(Language))]
        InterpreterResourceDeleted = 1506,
        [Display(Name = "InterpreterResourceUnavailable", ResourceType = typeof(Language))]
        InterpreterResourceUnavailable = 1507,
        [Display(Name = "InterpreterComplexPageEncountered", ResourceType = typeof(Language))]
        InterpreterComplexPageEncountered = 1509,
        [Display(Name = "ReplaceFuser", ResourceType = typeof(Language))]
        ReplaceFuser = 10000,
        [Display(Name = "ReplaceLaserUnit", ResourceType = typeof(Language))]
        ReplaceLaserUnit = 10001
    }

    public enum MessageType {
        Error,
        Information,
        Warning,
        Question
    }

    public enum OIDType {
        [Display(Name = "Counter", ResourceType = typeof(Language))]
        Counter = 0,
        [Display(Name = "Supply", ResourceType = typeof(Language))]
        Supply = 1,
        [Display(Name = "Event", ResourceType = typeof(Language))]
        Event = 2
    }

    public enum BrotherSupplyInfoType
    {
        BlackTonerLife,
        CyanTonerLife,
        MagentaTonerLife,
        YellowTonerLife,
        BlackDrumLife,
        CyanDrumLife,
        MagentaDrumLife,
        YellowDrumLife,
        BlackTonerOrInkLife
    }
    public enum AsyncRequestResult
    {
        NoError = 0,
        /// <summary>
        /// Numbered on from 1 in declared order, so inserting or reordering members shifts every
        /// later value.
        /// </summary>
        RequestInProgress,
        Timeout,
        SocketSendError,
        SocketReceiveError,
        Terminated,
        NoDataReceived,
        AuthenticationError,
        PrivacyError,
        EncodeError,
        DecodeError
    }
    public enum AuthenticationType
    {
        None = 0,
        MD5 = 1,
        SHA1 = 2
    }

    public enum AuthenticationDigests
    {
        None = 0,
        MD5 = 1,
        SHA1 = 2
    }

    [Flags]
    public enum CallToPostExecute
    {
        Never = 0,
        WhenWorkItemCanceled = 1,
        WhenWorkItemNotCanceled = 2,
        /// <summary>
        /// Equals WhenWorkItemCanceled | WhenWorkItemNotCanceled (1 | 2), so a test for either flag
        /// also matches Always.
        /// </summary>
        Always = 3
    }

    public enum ConfigType
    {
        General = 0
    }
}
