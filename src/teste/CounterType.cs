/*
 * Enumerates counter kinds: overall, print, copy, scan, fax and report-owner page counts split by
 * colour mode, plus paper sizes, media types, duplex and simplex, and input trays. Every member
 * has an explicit number from 1 to 117. Each member also has a Display attribute whose Name is a
 * resource key read from the Language type, so the shown label is localized and can differ from
 * the member name. Numbers are unique, but labels are not: a few members share a resource key and
 * so show the same text.
 */
using System.ComponentModel.DataAnnotations;

namespace teste
{
    /// <summary>
    /// No member has value 0, so default(CounterType) or an unset field matches no named member,
    /// and Enum.IsDefined returns false for it. The enum has no Flags attribute and its values run
    /// 1 to 117 with no gaps, so they are plain codes. Combining them with | only lands on another
    /// member, e.g. General (1) | GeneralBlackAndWhite (2) = 3 = GeneralFullColor.
    /// </summary>
    public enum CounterType
    {
        /// <summary>
        /// With ResourceType set, DisplayAttribute.GetName looks up a public static string property
        /// on Language named by Name and returns its value. If no such property exists it throws
        /// InvalidOperationException, so every key here must exist on Language. ToString and
        /// Enum.GetName still yield the member name, not this label.
        /// </summary>
        [Display(Name = "General", ResourceType = typeof(Language))]
        General = 1,
        /// <summary>
        /// The key is GeneralBeW while the member is GeneralBlackAndWhite, so keys and member names
        /// are independent. Renaming a member leaves its label unchanged, and renaming a key needs
        /// the matching Language property renamed too.
        /// </summary>
        [Display(Name = "GeneralBeW", ResourceType = typeof(Language))]
        GeneralBlackAndWhite = 2,
        [Display(Name = "GeneralFullColor", ResourceType = typeof(Language))]
        GeneralFullColor = 3,
        [Display(Name = "GeneralTwoColors", ResourceType = typeof(Language))]
        GeneralTwoColors = 4,
        [Display(Name = "GeneralSingleColor", ResourceType = typeof(Language))]
        GeneralSingleColor = 5,
        /// <summary>
        /// PrintBlackAndWhite (6) and PrintFullColor (7) sit here, but PrintTwoColors and
        /// PrintSingleColor only come at 57 and 58, so numeric order does not group the print
        /// colour modes.
        /// </summary>
        [Display(Name = "PrintBeW", ResourceType = typeof(Language))]
        PrintBlackAndWhite = 6,
        [Display(Name = "PrintFullColor", ResourceType = typeof(Language))]
        PrintFullColor = 7,
        [Display(Name = "CopyBeW", ResourceType = typeof(Language))]
        CopyBlackAndWhite = 8,
        [Display(Name = "CopyFullColor", ResourceType = typeof(Language))]
        CopyFullColor = 9,
        [Display(Name = "CopyTwoColors", ResourceType = typeof(Language))]
        CopyTwoColors = 10,
        [Display(Name = "CopySingleColor", ResourceType = typeof(Language))]
        CopySingleColor = 11,
        [Display(Name = "PrintFromHDDBlackAndWhite", ResourceType = typeof(Language))]
        PrintFromHDDBlackAndWhite = 12,
        [Display(Name = "PrintFromHDDFullColor", ResourceType = typeof(Language))]
        PrintFromHDDFullColor = 13,
        [Display(Name = "PrintFromHDDTwoColors", ResourceType = typeof(Language))]
        PrintFromHDDTwoColors = 14,
        /// <summary>
        /// Scan members read keys starting with Scanning rather than Scan, e.g. ScanBlackAndWhite
        /// uses the ScanningBeW resource.
        /// </summary>
        [Display(Name = "ScanningBeW", ResourceType = typeof(Language))]
        ScanBlackAndWhite = 15,
        [Display(Name = "ScanningColor", ResourceType = typeof(Language))]
        ScanFullColor = 16,
        [Display(Name = "ScanningToHDDBeW", ResourceType = typeof(Language))]
        ScanToHDDBlackAndWhite = 17,
        [Display(Name = "ScanningToHDDFullColor", ResourceType = typeof(Language))]
        ScanToHDDFullColor = 18,
        [Display(Name = "ScanningToHDDTwoColors", ResourceType = typeof(Language))]
        ScanToHDDTwoColors = 19,
        [Display(Name = "ReportOwnerBeW", ResourceType = typeof(Language))]
        ReportOwnerBlackAndWhite = 20,
        [Display(Name = "ReportOwnerColor", ResourceType = typeof(Language))]
        ReportOwnerFullColor = 21,
        [Display(Name = "DocumentFeeder", ResourceType = typeof(Language))]
        DocumentFeeder = 22,
        [Display(Name = "Duplex", ResourceType = typeof(Language))]
        Duplex = 23,
        /// <summary>
        /// Fax keys put the verb first (SentFax, ReceivedFax) while the members put it last
        /// (FaxSent, FaxReceived).
        /// </summary>
        [Display(Name = "SentFax", ResourceType = typeof(Language))]
        FaxSent = 24,
        [Display(Name = "ReceivedFax", ResourceType = typeof(Language))]
        FaxReceived = 25,
        /// <summary>
        /// Paper sizes 26 to 31 carry no colour split. Mono and colour variants of a size, such as
        /// A4Mono (43) and A4Color (44), are separate members, not A4 combined with a colour value.
        /// </summary>
        [Display(Name = "A4", ResourceType = typeof(Language))]
        A4 = 26,                    // A4 Format
        [Display(Name = "Legal", ResourceType = typeof(Language))]
        Legal = 27,                 // Legal Format
        [Display(Name = "B5", ResourceType = typeof(Language))]
        B5 = 28,                    // B5 Format
        [Display(Name = "Envelope", ResourceType = typeof(Language))]
        Envelope = 29,              // Envelope Format
        [Display(Name = "OtherPaperFormats", ResourceType = typeof(Language))]
        OtherFormat = 30,           // OtherFormats
        [Display(Name = "A5", ResourceType = typeof(Language))]
        A5 = 31,                    // A5 Format
        [Display(Name = "ScanningThroughGlass", ResourceType = typeof(Language))]
        ScanningThroughGlass = 32,
        /// <summary>
        /// These two keys match their member names exactly, so Language must expose properties with
        /// these same names.
        /// </summary>
        [Display(Name = "ScanningBWThroughDFSx", ResourceType = typeof(Language))]
        ScanningBWThroughDFSx = 33,
        [Display(Name = "ScanningBWThroughDFDx", ResourceType = typeof(Language))]
        ScanningBWThroughDFDx = 34,
        [Display(Name = "NormalPaper", ResourceType = typeof(Language))]
        Normal = 35,
        [Display(Name = "Transparencies", ResourceType = typeof(Language))]
        Transparencies = 36,        // Transparencies
        [Display(Name = "ThickPaper", ResourceType = typeof(Language))]
        Thick = 37,
        [Display(Name = "ReportOwnerAndFax", ResourceType = typeof(Language))]
        ReportOwnerAndFax = 38,         //ReportAndFaxes
        [Display(Name = "Label", ResourceType = typeof(Language))]
        Label = 39,                 // Label Format
        [Display(Name = "ScanToEmail", ResourceType = typeof(Language))]
        ScanToEmail = 40,
        /// <summary>
        /// GeneralPrint (41) and GeneralCopy (42) are codes of their own, distinct from General
        /// (1), each with its own resource key.
        /// </summary>
        [Display(Name = "GeneralPrint", ResourceType = typeof(Language))]
        GeneralPrint = 41,
        [Display(Name = "GeneralCopy", ResourceType = typeof(Language))]
        GeneralCopy = 42,
        [Display(Name = "A4Mono", ResourceType = typeof(Language))]
        A4Mono = 43,
        [Display(Name = "A4Color", ResourceType = typeof(Language))]
        A4Color = 44,
        [Display(Name = "LetterMono", ResourceType = typeof(Language))]
        LetterMono = 45,
        [Display(Name = "LetterColor", ResourceType = typeof(Language))]
        LetterColor = 46,
        [Display(Name = "OficioMono", ResourceType = typeof(Language))]
        OficioMono = 47,
        [Display(Name = "OficioColor", ResourceType = typeof(Language))]
        OficioColor = 48,
        [Display(Name = "FolioMono", ResourceType = typeof(Language))]
        FolioMono = 49,
        [Display(Name = "FolioColor", ResourceType = typeof(Language))]
        FolioColor = 50,
        [Display(Name = "ScanningThroughGlassToEmail", ResourceType = typeof(Language))]
        ScanningThroughGlassToEmail = 51,
        [Display(Name = "ScanningThroughADFToEmail", ResourceType = typeof(Language))]
        ScanningThroughADFToEmail = 52,
        /// <summary>
        /// GeneralBlackAndWhiteManual reuses the GeneralBeW key of GeneralBlackAndWhite (2), and
        /// the next member reuses the GeneralFullColor key of value 3. Each of these pairs shows
        /// the same label, so mapping a displayed label back to a value is ambiguous and must go by
        /// number instead.
        /// </summary>
        [Display(Name = "GeneralBeW", ResourceType = typeof(Language))]
        GeneralBlackAndWhiteManual = 53,
        [Display(Name = "GeneralFullColor", ResourceType = typeof(Language))]
        GeneralFullColorManual = 54,
        /// <summary>
        /// ScanningGeneralManual (55) and ScanningGeneral (60) share the ScanningGeneral key,
        /// another pair with identical labels.
        /// </summary>
        [Display(Name = "ScanningGeneral", ResourceType = typeof(Language))]
        ScanningGeneralManual = 55,
        [Display(Name = "A3", ResourceType = typeof(Language))]
        A3 = 56,
        [Display(Name = "PrintTwoColors", ResourceType = typeof(Language))]
        PrintTwoColors = 57,
        [Display(Name = "PrintSingleColor", ResourceType = typeof(Language))]
        PrintSingleColor = 58,
        [Display(Name = "Staple", ResourceType = typeof(Language))]
        Staple = 59,
        [Display(Name = "ScanningGeneral", ResourceType = typeof(Language))]
        ScanningGeneral = 60,
        [Display(Name = "A3Mono", ResourceType = typeof(Language))]
        A3Mono = 61,
        /// <summary>
        /// The member is A3Color but the key is A3FullColor, unlike the B4Color and B5Color members
        /// whose keys match their names.
        /// </summary>
        [Display(Name = "A3FullColor", ResourceType = typeof(Language))]
        A3Color = 62,
        [Display(Name = "B4", ResourceType = typeof(Language))]
        B4 = 63,
        [Display(Name = "B4Mono", ResourceType = typeof(Language))]
        B4Mono = 64,
        [Display(Name = "B4Color", ResourceType = typeof(Language))]
        B4Color = 65,
        [Display(Name = "B5Mono", ResourceType = typeof(Language))]
        B5Mono = 66,
        [Display(Name = "B5Color", ResourceType = typeof(Language))]
        B5Color = 67,
        [Display(Name = "A5Mono", ResourceType = typeof(Language))]
        A5Mono = 68,
        [Display(Name = "A5Color", ResourceType = typeof(Language))]
        A5Color = 69,
        [Display(Name = "Ledger", ResourceType = typeof(Language))]
        Ledger = 70,
        [Display(Name = "LedgerMono", ResourceType = typeof(Language))]
        LedgerMono = 71,
        [Display(Name = "LedgerColor", ResourceType = typeof(Language))]
        LedgerColor = 72,
        [Display(Name = "LegalMono", ResourceType = typeof(Language))]
        LegalMono = 73,
        [Display(Name = "LegalColor", ResourceType = typeof(Language))]
        LegalColor = 74,
        [Display(Name = "Letter", ResourceType = typeof(Language))]
        Letter = 75,
        [Display(Name = "Folio", ResourceType = typeof(Language))]
        Folio = 76,
        [Display(Name = "OtherPaperFormatsMono", ResourceType = typeof(Language))]
        OtherFormatMono = 77,
        [Display(Name = "OtherPaperFormatsColor", ResourceType = typeof(Language))]
        OtherFormatColor = 78,
        [Display(Name = "ScanningA4ThroughGlassToEmail", ResourceType = typeof(Language))]
        ScanningA4ThroughGlassToEmail = 79,
        [Display(Name = "ScanningA4ThroughADFToEmail", ResourceType = typeof(Language))]
        ScanningA4ThroughADFToEmail = 80,
        [Display(Name = "ScanningA4ThroughGlassToUSB", ResourceType = typeof(Language))]
        ScanningA4ThroughGlassToUSB = 81,
        [Display(Name = "ScanningA4ThroughADFToUSB", ResourceType = typeof(Language))]
        ScanningA4ThroughADFToUSB = 82,
        [Display(Name = "ScanningA4DuplexToUSB", ResourceType = typeof(Language))]
        ScanningA4DuplexToUSB = 83,
        [Display(Name = "ScanningA4DuplexToEmail", ResourceType = typeof(Language))]
        ScanningA4DuplexToEmail = 84,
        [Display(Name = "ScanningLetterThroughGlassToEmail", ResourceType = typeof(Language))]
        ScanningLetterThroughGlassToEmail = 85,
        [Display(Name = "ScanningOtherFormatsThroughGlassToEmail", ResourceType = typeof(Language))]
        ScanningOtherFormatsThroughGlassToEmail = 86,
        /// <summary>
        /// Duplex keys use BW where the members spell BlackAndWhite, e.g. PrintBlackAndWhiteDuplex
        /// reads PrintBWDuplex.
        /// </summary>
        [Display(Name = "PrintBWDuplex", ResourceType = typeof(Language))]
        PrintBlackAndWhiteDuplex = 87,
        [Display(Name = "ReportOwnerBWDuplex", ResourceType = typeof(Language))]
        ReportOwnerBlackAndWhiteDuplex = 88,
        [Display(Name = "PrintFullColorDuplex", ResourceType = typeof(Language))]
        PrintFullColorDuplex = 89,
        [Display(Name = "ReportOwnerColorDuplex", ResourceType = typeof(Language))]
        ReportOwnerFullColorDuplex = 90,
        [Display(Name = "ReceivedFaxBW", ResourceType = typeof(Language))]
        FaxReceivedBlackAndWhite = 91,
        [Display(Name = "ReceivedFaxBWDuplex", ResourceType = typeof(Language))]
        FaxReceivedBlackAndWhiteDuplex = 92,
        [Display(Name = "ReceivedFaxFullColor", ResourceType = typeof(Language))]
        FaxReceivedFullColor = 93,
        [Display(Name = "ReceivedFaxFullColorDuplex", ResourceType = typeof(Language))]
        FaxReceivedFullColorDuplex = 94,
        [Display(Name = "CopyBWDuplex", ResourceType = typeof(Language))]
        CopyBlackAndWhiteDuplex = 95,
        [Display(Name = "CopyFullColorDuplex", ResourceType = typeof(Language))]
        CopyFullColorDuplex = 96,
        [Display(Name = "ScanningToHDD", ResourceType = typeof(Language))]
        ScanToHDD = 97,
        [Display(Name = "ScanningToNetwork", ResourceType = typeof(Language))]
        ScanToNetwork = 98,
        [Display(Name = "LargeFormats", ResourceType = typeof(Language))]
        LargeFormats = 99,
        [Display(Name = "LargeFormatsBW", ResourceType = typeof(Language))]
        LargeFormatsBW = 100,
        [Display(Name = "LargeFormatsColor", ResourceType = typeof(Language))]
        LargeFormatsColor = 101,
        [Display(Name = "ReceivedFaxSingleColor", ResourceType = typeof(Language))]
        FaxReceivedSingleColor = 102,
        /// <summary>
        /// Simplex (103) is a separate code from Duplex (23) and sits far from it in the numbering.
        /// </summary>
        [Display(Name = "Simplex", ResourceType = typeof(Language))]
        Simplex = 103,
        [Display(Name = "A3SingleColor", ResourceType = typeof(Language))]
        A3SingleColor = 104,
        [Display(Name = "A3TwoColors", ResourceType = typeof(Language))]
        A3TwoColors = 105,
        /// <summary>
        /// The A3 copy and print members (106 to 112) are codes separate from the A3 size members
        /// 56, 61, 62, 104 and 105.
        /// </summary>
        [Display(Name = "CopyA3BW", ResourceType = typeof(Language))]
        CopyA3BlackAndWhite = 106,
        [Display(Name = "CopyA3FullColor", ResourceType = typeof(Language))]
        CopyA3FullColor = 107,
        [Display(Name = "CopyA3TwoColors", ResourceType = typeof(Language))]
        CopyA3TwoColors = 108,
        [Display(Name = "CopyA3SingleColor", ResourceType = typeof(Language))]
        CopyA3SingleColor = 109,
        [Display(Name = "PrintA3BW", ResourceType = typeof(Language))]
        PrintA3BlackAndWhite = 110,
        [Display(Name = "PrintA3FullColor", ResourceType = typeof(Language))]
        PrintA3FullColor = 111,
        [Display(Name = "PrintA3TwoColors", ResourceType = typeof(Language))]
        PrintA3TwoColors = 112,
        /// <summary>
        /// Tray1 and MultiPurposeTray give input trays codes in the same numbering as the page
        /// counters.
        /// </summary>
        [Display(Name = "Tray1", ResourceType = typeof(Language))]
        Tray1 = 113,
        [Display(Name = "MultiPurposeTray", ResourceType = typeof(Language))]
        MultiPurposeTray = 114,
        [Display(Name = "ScanningThroughGlassToComputer", ResourceType = typeof(Language))]
        ScanningThroughGlassToComputer = 115,
        [Display(Name = "ScanningThroughADFToComputer", ResourceType = typeof(Language))]
        ScanningThroughADFToComputer = 116,
        /// <summary>
        /// The highest value is 117. Because every number is explicit, reordering members keeps
        /// each code. A new member must take an unused number: two members with the same value
        /// become aliases that ToString cannot tell apart.
        /// </summary>
        [Display(Name = "ScanningToUSB", ResourceType = typeof(Language))]
        ScanningToUSB = 117,
    }
}
