/*
 * Polls a printer over SNMP for alerts, paper inputs and supply levels. It reads the standard
 * Printer MIB tables under 1.3.6.1.2.1.43, plus private OIDs for models whose standard answers are
 * missing or unusable. GetAlerts walks the alert table, filters new entries through IsRelevant and
 * merges them into printer.MIBAlerts by code and location; SetAlertsToSent later picks which
 * stored alerts go into MIBAlertsToSent. GetSupplies reads the supply table row by row, applies
 * per-manufacturer corrections, appends extra supplies from inputs or private tables, then merges
 * them into printer.Supplies by MIBId and persists any change. The merges hold the printer's
 * LockAlerts and LockSupplies objects, but the SNMP reads before them do not.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Collections;
using log4net;

namespace teste
{
    /// <summary>
    /// Every member is static, so the filter lists below are shared by all printers and all calling
    /// threads.
    /// </summary>
    public sealed class PrinterMIBHelper
    {
        /// <summary>
        /// Resolved once when the class is first used, so ApplicationManager must already hold this
        /// service by then. GetSupplies calls it to persist supply changes.
        /// </summary>
        private static ILocalAdminService _localAdminService = (ILocalAdminService)ApplicationManager.Instance.GetObject(ApplicationManager.LocalAdminService);
        private static ILog _log = LogFactory.Instance.GetLogger(LogFactory.NetClientService);

        private static string INPUT_PART = "8";
        /// <summary>
        /// Table number compared with the OID segment at PART_INDEX; the GetAlerts walk continues
        /// only while that segment equals this value.
        /// </summary>
        private static string ALERT_PART = "18";
        /// <summary>
        /// After the leading dot is removed and the OID is split on dots, index 7 holds the number
        /// after 43, e.g. "18" in 1.3.6.1.2.1.43.18.1.1.2.1.
        /// </summary>
        private static int PART_INDEX = 7;
        /// <summary>
        /// Only upper-case hexadecimal digits, so StringIsInHexFormat rejects lower-case letters
        /// and callers upper-case their text before testing it.
        /// </summary>
        static char[] _validHexChars = new char[] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9', 'A', 'B', 'C', 'D', 'E', 'F' };
        /// <summary>
        /// Paper-out codes; IsRelevant accepts them only when every input reads empty and no
        /// paper-out alert is already stored.
        /// </summary>
        private static List<MIBAlertCode> NoPaperCodes = new List<MIBAlertCode>() { MIBAlertCode.SubunitEmpty, MIBAlertCode.InputMediaSupplyEmpty };
        /// <summary>
        /// Alert locations rejected for every printer, before any code is checked.
        /// </summary>
        private static List<int> IrrelevantLocations = new List<int>()
        { 10001, //ENTRADA SAIA LIXO
          10003, //Envelopador interno de bandejas de papel em formato de envelope
          10007, //Defeito no envelopador
          10016, //Errado Modelo Defeito
          10023, //Toner Quase Vazio Passos 1 Passos 2 Passos 3 R230
          40000, //Papel erro
          60003, //Papel erro
          70012  //Papel erro
        };

        /// <summary>
        /// Extra locations rejected only when the printer's lower-cased manufacturer equals the
        /// name tested in IsRelevant.
        /// </summary>
        private static List<int> RICOHIrrelevantLocations = new List<int>()
        { 10033,
          10034
        };

        /// <summary>
        /// Stored as ints because IsRelevant compares them with alert.Code.GetHashCode() rather
        /// than with the enum values.
        /// </summary>
        private static List<int> IrrelevantCodes = new List<int>()
        { (int)MIBAlertCode.InputMediaSupplyLow, // RICOH (807) Power On/Off (1) :Power: O
          (int)MIBAlertCode.PowerUP1, // RICOH (1) Power On/Off (1) :Power: O
          (int)MIBAlertCode.PowerUp // HP (2) Power on/off  :Power is on
        };
        /// <summary>
        /// Codes that SetAlertsToSent queues at once, without waiting for MinutesToSendAlert.
        /// </summary>
        private static List<int> PossibleChangeSupplyCodes = new List<int>()
        { (int)MIBAlertCode.MarkerTonerEmpty, // RICOH (1101) Toner
          (int)MIBAlertCode.MarkerTonerAlmostEmpty  // RICOH (1104) Field Res OPC
        };

        /// <summary>
        /// Walks the alert table with repeated GET-NEXT calls and rebuilds one MIBAlertVO per row,
        /// then merges the result into printer.MIBAlerts. Values arrive column by column, so every
        /// row of column 2 comes before any row of column 3. The list is therefore created from the
        /// column 2 rows, and each later column fills the same objects by position.
        /// </summary>
        public static void GetAlerts(LocalPrinterVO printer)
        {
            SnmpHelper snmpHelper = new SnmpHelper(printer);
            // Start of the walk. GetNextResponse updates this variable through ref, and the new
            // value drives both the parsing below and the next request.
            string indexOID = ".1.3.6.1.2.1.43.18.1.1.2.1";
            List<MIBAlertVO> currentAlerts = new List<MIBAlertVO>();
            // index is the row position within the current column and previousIndex is the column
            // last seen; together they send the k-th value of each column to currentAlerts[k].
            int index = 0;
            int previousIndex = 0;
            int newAlertsCount = 0;

            _log.InfoFormat("Buscando alertas da impressora {0}", printer.FullName);
            string part;

            do
            {
                try
                {
                    // Asks for the value after indexOID; the value is kept as text and parsed per
                    // column below.
                    string result = snmpHelper.GetNextResponse(ref indexOID).ToString();

                    if (!string.IsNullOrEmpty(indexOID))
                    {
                        // Drops the leading dot and splits, so split[7] is the table and split[10]
                        // the column. E.g. 1.3.6.1.2.1.43.18.1.1.7.1.3 gives part "18" and column
                        // 7.
                        string[] split = indexOID.Substring(1, indexOID.Length - 1).Split('.');
                        part = split[PART_INDEX];

                        // OIDs outside the alert table are not parsed, and the loop condition then
                        // ends the walk.
                        if (part == ALERT_PART)
                        {
                            // Each row of column 2 opens a new alert, so the alert count equals
                            // the number of rows in that column.
                            if (int.Parse(split[10]) == 2)
                                currentAlerts.Add(new MIBAlertVO());

                            // The same column as the last value means the next row, so index
                            // advances; a new column restarts at row 0. With two alerts: col 2 row
                            // 1 gives 0, col 2 row 2 gives 1, col 3 row 1 gives 0, col 3 row 2
                            // gives 1.
                            if (int.Parse(split[10]) == previousIndex)
                                index++;
                            else
                            {
                                index = 0;
                            }

                            // Unlisted columns such as 5 change nothing but still update
                            // previousIndex below, which keeps the row counting right. The casts
                            // accept any integer, and IsRelevant later drops codes not named in
                            // MIBAlertCode.
                            switch (int.Parse(split[10]))
                            {
                                case 2:
                                    currentAlerts[index].Severity = (SeverityLevel)int.Parse(result);
                                    break;
                                case 3:
                                    currentAlerts[index].Training = (TrainingLevel)int.Parse(result);
                                    break;
                                case 4:
                                    currentAlerts[index].Subunit = (Subunit)int.Parse(result);
                                    break;
                                case 6:
                                    currentAlerts[index].Location = int.Parse(result);
                                    break;
                                case 7:
                                    currentAlerts[index].Code = (MIBAlertCode)int.Parse(result);
                                    break;
                                case 8:
                                    // Repeated spaces are collapsed and the text trimmed before
                                    // its encoding is resolved.
                                    currentAlerts[index].Description = PrinterHelper.ResolveEncoding(result.ReplaceMultipleSpaces().Trim());
                                    break;
                            }

                            // Remembers this column so the next value can tell whether it is a
                            // further row of the same column.
                            previousIndex = Convert.ToInt32(split[10]);
                        }
                    }
                    else
                    {
                        // An empty OID from GetNextResponse ends the walk.
                        break;
                    }
                }
                catch (Exception)
                {
                    // Any failure ends the walk, whether network, parsing, or a column with more
                    // rows than column 2. Alerts gathered so far are still merged below.
                    break;
                }
            } while (part == ALERT_PART);

            if (currentAlerts.Count > 0)
            {
                _log.DebugFormat("{0} alertas estão ocorrendo na impressora {1}. Segue detalhes:", currentAlerts.Count, printer.FullName);
                currentAlerts.ForEach(alert => _log.DebugFormat("{0}", alert.Details));
            }

            // The whole merge holds printer.LockAlerts, including the SNMP input scan that
            // IsRelevant may start through AllInputsAreEmpty.
            lock (printer.LockAlerts)
            {
                currentAlerts.ForEach(currentAlert =>
                {
                    // Alerts are matched on code plus location only, so a known alert whose
                    // severity or description changed keeps its stored values.
                    if (printer.MIBAlerts.Find(a => a.Code == currentAlert.Code && currentAlert.Location == a.Location) == null)
                    {
                        // Only unseen alerts pass through IsRelevant. A stored alert seen again is
                        // only marked occurring, so these filters never remove an alert already
                        // kept.
                        if (!IsRelevant(printer, currentAlert))
                            return;

                        _log.InfoFormat("Adicionando um novo alerta para a impressora {0}. Detalhes: {1}", printer.FullName, currentAlert.Details);

                        printer.MIBAlerts.Add(currentAlert);

                        newAlertsCount++;
                    }
                    else
                        printer.MIBAlerts.Find(a => a.Code == currentAlert.Code && currentAlert.Location == a.Location).Occurring = true;
                });

                // Stored alerts absent from this read are kept but marked not occurring, so
                // SetAlertsToSent can report that they stopped. If the walk found nothing, every
                // stored alert is marked this way.
                printer.MIBAlerts.ForEach(oldAlert =>
                {
                    if (currentAlerts.Find(a => a.Code == oldAlert.Code && oldAlert.Location == a.Location) != null)
                        return;

                    _log.InfoFormat("Desativando um alerta que não está mais ocorrendo na impressora {0}. Detalhes: {1}", printer.FullName, oldAlert.Details);
                    oldAlert.Occurring = false;
                });
            }

            // newAlertsCount counts only alerts added, not alerts re-marked as occurring.
            if (newAlertsCount == 0)
                _log.InfoFormat("Nenhum alerta novo foi encontrado na impressora {0}", printer.FullName);
        }

        /// <summary>
        /// Refreshes printer.Inputs from the device, then returns true only if at least one input
        /// was read and none has paper. An empty or unreadable input table gives false, which makes
        /// IsRelevant drop paper-out alerts.
        /// </summary>
        private static bool AllInputsAreEmpty(LocalPrinterVO printer)
        {
            GetInputs(printer);

            if (printer.Inputs.Count > 0)
                return printer.Inputs.FindAll(input => input.HasPaper).Count == 0;
            else
                return false;
        }

        /// <summary>
        /// Rebuilds printer.Inputs from the input table by probing column 2 of rows 1 to 99,
        /// stopping at the first row with no answer.
        /// </summary>
        public static void GetInputs(LocalPrinterVO printer)
        {
            SnmpHelper snmpHelper = new SnmpHelper(printer);
            string indexOID = ".1.3.6.1.2.1.43.8.2.1.{0}.1.{1}";

            // Cleared first, so callers see only this read's inputs; no lock on the printer is
            // taken here.
            printer.Inputs.Clear();

            for (int index = 1; index < 100; index++)
            {
                // The placeholders are column then row; e.g. column 2, row 3 gives
                // .1.3.6.1.2.1.43.8.2.1.2.1.3.
                string resultOID = string.Format(indexOID, 2, index);
                object responseObject = snmpHelper.ReadOID(resultOID, false);

                if (responseObject != null)
                {
                    PrinterInputVO printerInput = new PrinterInputVO();
                    printerInput.MIBId = index;

                    // A row is added only if all six reads below succeed. A failed read skips that
                    // row, but the scan still moves on to the next one.
                    try
                    {
                        // Column 8 is the unit; a number not named in SupplyUnit becomes Unknown.
                        printerInput.Unit = (SupplyUnit)int.Parse(snmpHelper.ReadOID(string.Format(indexOID, 8, index), false).ToString());

                        if (!Enum.IsDefined(typeof(SupplyUnit), printerInput.Unit))
                            printerInput.Unit = SupplyUnit.Unknown;

                        printerInput.MaxCapacity = int.Parse(snmpHelper.ReadOID(string.Format(indexOID, 9, index), false).ToString());
                        printerInput.CurrentLevel = int.Parse(snmpHelper.ReadOID(string.Format(indexOID, 10, index), false).ToString());
                        // NUL characters are stripped from the text columns 13, 15 and 18.
                        printerInput.Name = snmpHelper.ReadOID(string.Format(indexOID, 13, index), false).ToString().Replace("\0", "");
                        printerInput.Model = snmpHelper.ReadOID(string.Format(indexOID, 15, index), false).ToString().Replace("\0", "");
                        printerInput.Description = snmpHelper.ReadOID(string.Format(indexOID, 18, index), false).ToString().Replace("\0", "");

                        printer.Inputs.Add(printerInput);
                    }
                    catch {}
                }
                else
                    break;
            }

            printer.Inputs.ForEach(input => _log.InfoFormat("Impressora {0} - Entrada: {1} - Unidade {2} - Capacidade {3} - Nível {4} - Modelo {5} - Descrição {6}", printer.FullName, input.Name, input.Unit, input.MaxCapacity, input.CurrentLevel, input.Model, input.Description));
        }

        /// <summary>
        /// Runs the filters in order on a newly seen alert, and the first match rejects it: an
        /// undefined code, a "sleep" description, a listed location, a manufacturer-specific
        /// location, an ignored code, then the paper-out rule.
        /// </summary>
        private static bool IsRelevant(LocalPrinterVO printer, MIBAlertVO alert)
        {
            if (!Enum.IsDefined(typeof(MIBAlertCode), alert.Code))
            {
                _log.DebugFormat("O alerta {0} é irrelevante e não será enviado ao servidor.", alert.Details);
                return false;
            }

            // Compared lower-cased and trimmed, so "Sleep " is also rejected; this case writes no
            // log line.
            if (alert.Description.ToLower().Trim() == "sleep")
                return false;

            if (IrrelevantLocations.Contains(alert.Location))
            {
                _log.DebugFormat("O alerta {0} é irrelevante e não será enviado ao servidor.", alert.Details);
                return false;
            }

            // The manufacturer is lower-cased before comparing, so any capitalisation matches.
            if (printer.Manufacturer.ToLower() == "ricoh" && RICOHIrrelevantLocations.Contains(alert.Location))
            {
                _log.DebugFormat("O alerta {0} é irrelevante e não será enviado ao servidor.", alert.Details);
                return false;
            }

            // For an enum backed by int, this hash is the numeric code itself, which is what
            // IrrelevantCodes holds.
            if (IrrelevantCodes.Contains(alert.Code.GetHashCode()))
            {
                _log.DebugFormat("O alerta {0} é irrelevante e não será enviado ao servidor.", alert.Details);
                return false;
            }

            // A paper-out alert is kept only if every input is empty and no paper-out alert is
            // stored yet. E.g. one empty tray and one loaded tray makes AllInputsAreEmpty false,
            // so the alert is dropped. The input scan runs only for paper-out codes, through
            // short-circuit evaluation.
            if (NoPaperCodes.Contains(alert.Code) && (!AllInputsAreEmpty(printer) || printer.MIBAlerts.FindAll(pAlert => NoPaperCodes.Contains(pAlert.Code)).Count > 0))
                return false;

            return true;
        }

        /// <summary>
        /// Appends alerts due for reporting to printer.MIBAlertsToSent. It takes no lock and never
        /// sets Sent, so an alert stays eligible on later calls until Sent or Occurring is changed
        /// elsewhere.
        /// </summary>
        public static void SetAlertsToSent(LocalPrinterVO printer)
        {
            printer.MIBAlerts.ForEach(alert =>
            {
                // An unsent, occurring alert is queued once its age reaches MinutesToSendAlert, or
                // at once if its code is in PossibleChangeSupplyCodes. E.g. with 10 minutes
                // configured, an ordinary alert captured 4 minutes ago waits.
                if (!alert.Sent && alert.Occurring && (DateTime.Now.Subtract(alert.CaptureDate).TotalMinutes >= NetClientGeneralProcessor.GeneralConfig.MinutesToSendAlert || PossibleChangeSupplyCodes.Contains(alert.Code.GetHashCode())))
                {
                    _log.InfoFormat("Um alerta da impressora {0} chegou ao limite de tempo e será enviado ao servidor. Alerta: {1}", printer.FullName, alert.Details);
                    printer.MIBAlertsToSent.Add(alert);
                }

                // A sent alert that stopped occurring is queued so its end is reported. The two
                // tests differ on Sent, so one call adds an alert at most once.
                if (alert.Sent && !alert.Occurring)
                {
                    _log.InfoFormat("Um alerta da impressora {0} deixou de ocorrer e será enviado ao servidor. Alerta: {1}", printer.FullName, alert.Details);
                    printer.MIBAlertsToSent.Add(alert);
                }
            });
        }

        /// <summary>
        /// Exact, case-sensitive match of manufacturer and model; for these printers GetSupplies
        /// skips the colour table lookup.
        /// </summary>
        private static bool IsPrinterModelWithMibColorTableErrors(LocalPrinterVO printer)
        {
            if (printer.Manufacturer == "Canon" && printer.Model == "iPF750")
                return true;
            else if (printer.Manufacturer == "Xerox" && printer.Model == "DocuColor 250")
                return true;

            return false;
        }

        /// <summary>
        /// Reads supply rows 1 to 49 into fresh LocalSupplyVO objects and applies per-manufacturer
        /// corrections. It adds supplies from inputs, private tables and the magenta helper, then
        /// merges by MIBId into printer.Supplies, queueing new or changed entries in
        /// SuppliesToSent.
        /// </summary>
        public static void GetSupplies(LocalPrinterVO printer)
        {
            _log.InfoFormat("Buscando suprimentos da impressora {0}", printer.FullName);

            SnmpHelper snmpHelper = new SnmpHelper(printer);
            // Picks the column that proves a row exists: column 3 if row 1 answers there,
            // otherwise column 2.
            int mibIndex = snmpHelper.ReadOID(".1.3.6.1.2.1.43.11.1.1.3.1.1", false) == null ? 2 : 3;
            string indexOID = ".1.3.6.1.2.1.43.11.1.1.{0}.1.{1}";
            List<LocalSupplyVO> currentSupplies = new List<LocalSupplyVO>();

            // Unlike GetInputs, a missing row does not stop the scan, so gaps in the row numbers
            // are tolerated.
            for (int index = 1; index < 50; index++)
            {
                string resultOID = string.Format(indexOID, mibIndex, index);

                if (snmpHelper.ReadOID(resultOID, false) != null)
                {
                    LocalSupplyVO supply = new LocalSupplyVO();

                    supply.MIBId = index;
                    supply.DateOfCapture = DateTime.Now;

                    // Unguarded reads (description, unit, capacity, level) throw when they get no
                    // answer, and this outer catch then drops the whole supply; guarded reads fall
                    // back instead.
                    try
                    {
                        if (!IsPrinterModelWithMibColorTableErrors(printer))
                        {
                            // Column 3 is the colour index. It is looked up in the colour table
                            // only when above zero, so zero or no answer leaves ColorDescription
                            // empty.
                            object colorIndex = snmpHelper.ReadOID(string.Format(indexOID, 3, index), false);
                            if (colorIndex != null)
                            {
                                supply.ColorIndex = int.Parse(colorIndex.ToString());

                                if (supply.ColorIndex > 0)
                                {
                                    try
                                    {
                                        supply.ColorDescription = snmpHelper.ReadOID(".1.3.6.1.2.1.43.12.1.1.4.1." + supply.ColorIndex, false).ToString().Replace("\0", "");
                                    }
                                    catch {}
                                }
                            }
                        }
                        
                        try
                        {
                            // Column 4 is the class; if the read fails the default stays, and the
                            // check below turns any unnamed value into Other.
                            supply.Class = (SupplyClass)int.Parse(snmpHelper.ReadOID(string.Format(indexOID, 4, index), false).ToString());
                        }
                        catch {}
                        
                        if (!Enum.IsDefined(typeof(SupplyClass), supply.Class))
                            supply.Class = SupplyClass.Other;

                        // Column 6 is the description. With no answer, ToString on null throws and
                        // the supply is dropped.
                        supply.Description = snmpHelper.ReadOID(string.Format(indexOID, 6, index), false).ToString().Replace("\0", "");

                        try
                        {
                            // Column 5 is the type; the cartridge variants are folded into their
                            // base types so later checks see Ink or Toner.
                            supply.Type = (SupplyType)int.Parse(snmpHelper.ReadOID(string.Format(indexOID, 5, index), false).ToString());

                            // Canon ((11) inkCartridge) & Epson ((16) tonerCartridge) sends wrong supply type
                            if (supply.Type == SupplyType.InkCartridge)
                                supply.Type = SupplyType.Ink;
                            else if (supply.Type == SupplyType.TonerCartridge)
                                supply.Type = SupplyType.Toner;
                        }
                        catch
                        {
                            // Runs only when the type read fails, inferring the type from keywords
                            // in the description; otherwise the default type stays.
                            if (!string.IsNullOrEmpty(supply.Description))
                            {
                                // Brother doesn't implements printerSupplyType, so we need to check supply descriptions
                                string lowerDescription = supply.Description.ToLower();

                                if (lowerDescription.Contains("inkcartridge"))
                                    supply.Type = SupplyType.Ink;
                                else if (lowerDescription.Contains("wasteink"))
                                    supply.Type = SupplyType.WasteInk;
                            }
                        }

                        // Gives a colour to supplies that have none when the description mentions
                        // the keyword.
                        if (string.IsNullOrEmpty(supply.ColorDescription) && !string.IsNullOrEmpty(supply.Description) && supply.Description.Contains("MattBlack"))
                            supply.ColorDescription = "matteblack";

                        // Column 7 is the unit, columns 8 and 9 the capacity and level; all three
                        // are required for the supply to be kept.
                        supply.Unit = (SupplyUnit)int.Parse(snmpHelper.ReadOID(string.Format(indexOID, 7, index), false).ToString());

                        if (!Enum.IsDefined(typeof(SupplyUnit), supply.Unit))
                            supply.Unit = SupplyUnit.Unknown;

                        supply.MaxCapacity = int.Parse(snmpHelper.ReadOID(string.Format(indexOID, 8, index), false).ToString());
                        supply.Level = int.Parse(snmpHelper.ReadOID(string.Format(indexOID, 9, index), false).ToString());

                        // Algumas impressoras HP informam 0 no nível do suprimento na 1º leitura do OID. Em seguida a informação é atualizada e exibe o valor correto
                        if (supply.Level == 0)
                        {
                            // Blocks the polling thread for one second per zero-level row, so n
                            // such rows add about n seconds. The second read replaces the level
                            // even if it is still 0.
                            Thread.Sleep(1000);
                            supply.Level = int.Parse(snmpHelper.ReadOID(string.Format(indexOID, 9, index), false).ToString());
                        }

                        // Ricoh e Lanier não respondem ao OID .1.3.6.1.2.1.43.11.1.1.9.1.x e, por isso, buscamos o nivel de toner em OIDs específicos de cada fabricante
                        if (!string.IsNullOrWhiteSpace(printer.Manufacturer) && (printer.Manufacturer.ToLower() == "ricoh" || printer.Manufacturer.ToLower() == "lanier"))
                        {
                            try
                            {
                                // Only toner rows whose standard level is below 1 get the private
                                // lookup.
                                if (supply.Level < 1)
                                {
                                    if (supply.Type == SupplyType.Toner)
                                    {
                                        // OID Ricoh para toners
                                        object tableIndex_RICOH = snmpHelper.ReadOID(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.4." + index, false);
                                        // No answer becomes an empty string, which matches none of
                                        // the listed values.
                                        string tableIndexValue_RICOH = tableIndex_RICOH != null ? tableIndex_RICOH.ToString() : string.Empty;

                                        // A black row reads its own index. Cyan, magenta and
                                        // yellow rows read their own index only when the private
                                        // value matches the one listed for that colour, otherwise
                                        // fixed rows 2, 3 and 4. Any other colour leaves 0, and
                                        // nothing is read.
                                        int indiceCorVarredura = 0;
                                        string descricaoMinusculo = supply.Description.ToLower();

                                        // no Samsung M4080FX os indices 2 e 3 são invertidos, por isso precisa deste tratamento da cor para pegar o index habilitado
                                        if (supply.ColorDescription == "black" || descricaoMinusculo.Contains("black"))
                                            indiceCorVarredura = index;
                                        else if (supply.ColorDescription == "cyan" || supply.ColorDescription == "red" || descricaoMinusculo.Contains("cyan"))
                                            indiceCorVarredura = tableIndexValue_RICOH == "10" || tableIndexValue_RICOH == "4" ? index : 2;
                                        else if (supply.ColorDescription == "magenta" || descricaoMinusculo.Contains("magenta"))
                                            indiceCorVarredura = tableIndexValue_RICOH == "11" ? index : 3;
                                        else if (supply.ColorDescription == "yellow" || descricaoMinusculo.Contains("yellow"))
                                            indiceCorVarredura = tableIndexValue_RICOH == "12" ? index : 4;

                                        if (indiceCorVarredura > 0)
                                        {
                                            // With no answer, ToString on null throws and the
                                            // catch keeps the standard level.
                                            string ricohSupplyLevel = snmpHelper.ReadOID(".1.3.6.1.4.1.367.3.2.1.2.24.1.1.5." + indiceCorVarredura, false).ToString();

                                            if (!string.IsNullOrWhiteSpace(ricohSupplyLevel))
                                            {
                                                // The private level replaces the standard one when
                                                // they differ, and only values up to 100 switch the
                                                // unit to Percent. E.g. 40 against a standard 0
                                                // gives level 40 in percent.
                                                int ricohSupplyLevelInt = int.Parse(ricohSupplyLevel);

                                                if (ricohSupplyLevelInt != supply.Level)
                                                {
                                                    supply.Level = ricohSupplyLevelInt;

                                                    if (ricohSupplyLevelInt <= 100)
                                                        supply.Unit = SupplyUnit.Percent;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            catch {}
                        }

                        // Alguns modelos de impressoras HP estão retornando suprimentos com nivel "-2" e capacidade "-2" ("desconhecido pelo fabricante") e, por isso, é necessário fazer um tratamento específico
                        if (!string.IsNullOrWhiteSpace(printer.Manufacturer) && printer.Manufacturer.ToLower() == "hp" && printer.Model.ToLower() == "laserjet p2055dn" && supply.Type == SupplyType.Toner && supply.MaxCapacity == -2)
                        {
                            // Significado dos status na hora de ler esse próximo "if". Por exemplo:
                            // MaxCapacity = -2 .. 1.3.6.1.2.1.43.11.1.1.8.1.1
                            // Level = -2 .. 1.3.6.1.2.1.43.11.1.1.9.1.1
                            
                            // com base neste objeto, devemos extrair os níveis dos suprimentos

                            if (supply.Level == -2)
                            {
                                // Reached only for the exact lower-cased model with a toner row
                                // whose capacity and level both read -2. MaxCapacity stays -2
                                // while the unit becomes Percent.
                                try
                                {
                                    // Convert.ToString turns a null answer into an empty string,
                                    // which skips the parse.
                                    string resultFirmware = Convert.ToString(snmpHelper.ReadOID("1.3.6.1.4.1.11.2.3.9.4.2.1.127.20.0", false));

                                    if (!string.IsNullOrWhiteSpace(resultFirmware))
                                    {
                                        // Null from the parser means no usable level, and the row
                                        // keeps -2.
                                        int? tonerLevel = GetLevelSupply_HPLASERJET_P2055DN(resultFirmware);

                                        if (tonerLevel.HasValue)
                                        {
                                            supply.Level = tonerLevel.Value;
                                            supply.Unit = SupplyUnit.Percent;
                                        }
                                    }
                                }
                                catch {}
                            }
                        }

                        // A type not named in SupplyType drops the supply, unlike the class and
                        // unit, which fall back to defaults.
                        if (Enum.IsDefined(typeof(SupplyType), supply.Type))
                        {
                            if (printer.Manufacturer != null) {
                                // For the manufacturer tested here, a private serial number is
                                // read with the same row index; a failure leaves SerialNumber
                                // unset.
                                if (printer.Manufacturer.ToLower() == "lexmark") {
                                    try {
                                        string serialNumber = snmpHelper.ReadOID(".1.3.6.1.4.1.641.6.4.4.1.1.6.1." + index, false).ToString();
                                        if (!string.IsNullOrWhiteSpace(serialNumber))
                                            supply.SerialNumber = serialNumber;
                                    } 
                                    catch { }
                                }
                            }
                            
                            currentSupplies.Add(supply);
                        }
                    } catch { }
                }
            }

            // Inputs become supplies whose MIBId is offset by 100, e.g. input 2 gives 102, which
            // keeps them apart from supply rows 1 to 49. GetInputs also refreshes printer.Inputs.
            if (printer.Manufacturer == "Samsung" && printer.Model == "M4080FX")
            {
                // São considerados suprimentos as entradas de papel da impressora
                GetInputs(printer);

                foreach (PrinterInputVO input in printer.Inputs)
                {
                    currentSupplies.Add(new LocalSupplyVO()
                    {
                        MIBId = input.MIBId + 100,
                        DateOfCapture = DateTime.Now,
                        Class = SupplyClass.SupplyThatIsConsumed,
                        Description = input.Description,
                        Level = input.CurrentLevel,
                        MaxCapacity = input.MaxCapacity,
                        Type = SupplyType.InputTray,
                        Unit = input.Unit
                    });
                }
            }

            if (printer.Manufacturer == "OKI")
            {
                // Private supplies are added only when no supply of the same type and colour came
                // from the public table, so public entries take precedence.
                if (printer.Model.IsIn("MC780", "MPS5502mb"))
                {
                    List<LocalSupplyVO> okiSupplies = GetOKIPrivateMibSupplies(snmpHelper);

                    foreach (LocalSupplyVO okiSupply in okiSupplies)
                    {
                        if (!currentSupplies.Any(s => s.Type == okiSupply.Type && s.ColorDescription == okiSupply.ColorDescription))
                            currentSupplies.Add(okiSupply);
                    }
                }
            }

            // The private status string is read only when at least one supply was found.
            if (currentSupplies.Count > 0)
            {
                if (printer.Manufacturer != null) {
                    if (printer.Manufacturer.ToLower() == "brother") {
                        try {
                            // Read and decoded once, then used for every matching supply below.
                            string machineStatus = snmpHelper.ReadOID(".1.3.6.1.4.1.2435.2.3.9.4.2.1.5.5.8.0", false).ToString();
                            if (!string.IsNullOrWhiteSpace(machineStatus)) {
                                Dictionary<BrotherSupplyInfoType, int> brotherSupplyInfo = DecodeBrotherSuppliesValues(machineStatus);

                                foreach (LocalSupplyVO s in currentSupplies) {
                                    if (s.Type == SupplyType.Opc) {
                                        if (s.ColorDescription == "black") {
                                            // The drum level is replaced only when the standard
                                            // reading is unusable (unit not Percent and capacity ≤
                                            // 0 or level < 0). The decoded value is then taken as
                                            // a percentage.
                                            if (s.Unit != SupplyUnit.Percent && (s.MaxCapacity <= 0 || s.Level < 0)) {
                                                if (brotherSupplyInfo.ContainsKey(BrotherSupplyInfoType.BlackDrumLife)) {
                                                    s.Unit = SupplyUnit.Percent;
                                                    s.Level = brotherSupplyInfo[BrotherSupplyInfoType.BlackDrumLife];
                                                }
                                            }
                                        }
                                    }
                                    else if (s.Type.IsIn(SupplyType.Toner, SupplyType.Ink))
                                    {
                                        BrotherSupplyInfoType infoType;

                                        switch (s.ColorDescription) {
                                            case "black":
                                                // Black ink and black toner use different decoded
                                                // keys.
                                                if (s.Type == SupplyType.Ink)
                                                    infoType = BrotherSupplyInfoType.BlackTonerOrInkLife;
                                                else
                                                    infoType = BrotherSupplyInfoType.BlackTonerLife;
                                                break;
                                            case "cyan":
                                                infoType = BrotherSupplyInfoType.CyanTonerLife;
                                                break;
                                            case "magenta":
                                                infoType = BrotherSupplyInfoType.MagentaTonerLife;
                                                break;
                                            case "yellow":
                                                infoType = BrotherSupplyInfoType.YellowTonerLife;
                                                break;
                                            // Inside the foreach, continue skips to the next
                                            // supply, leaving rows of other colours untouched.
                                            default:
                                                continue;
                                        }

                                        // Same rule as for the drum: only unusable standard
                                        // readings are replaced, and only if the key was decoded.
                                        if (s.Unit != SupplyUnit.Percent && (s.MaxCapacity <= 0 || s.Level < 0)) {
                                            if (brotherSupplyInfo.ContainsKey(infoType)) {
                                                s.Unit = SupplyUnit.Percent;
                                                s.Level = brotherSupplyInfo[infoType];
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch {}
                    }
                }
                
                _log.DebugFormat("{0} suprimentos foram encontrados na impressora {1}. Seguem detalhes:", currentSupplies.Count, printer.FullName);
                currentSupplies.ForEach(supply => _log.Debug(supply.Details));
            }
             
            // Runs even when no supplies were found, and before the merge so any supply it adds is
            // merged too.
            GetHPOfficejetMagentaSupply(printer, currentSupplies);

            // The merge holds printer.LockSupplies.
            lock (printer.LockSupplies)
            {
                int newSuppliesCount = 0;
                bool hasChanges = false;

                currentSupplies.ForEach(currentSupply =>
                {
                    // Matched on MIBId alone; stored supplies missing from this read stay in
                    // printer.Supplies unchanged.
                    LocalSupplyVO supply = printer.Supplies.Find(a => a.MIBId == currentSupply.MIBId);

                    if (supply == null)
                    {
                        _log.InfoFormat("Adicionando um novo suprimento para a impressora {0}. Detalhes: {1}", printer.FullName, currentSupply.Details);

                        // A new supply is both stored and queued for sending.
                        printer.Supplies.Add(currentSupply);
                        printer.SuppliesToSent.Add(currentSupply);
                        newSuppliesCount++;
                    }
                    else if (supply.Level != currentSupply.Level || supply.Description != currentSupply.Description || 
                        supply.MaxCapacity != currentSupply.MaxCapacity || supply.SerialNumber != currentSupply.SerialNumber ||
                        supply.Unit != currentSupply.Unit)
                    {
                        // A change only in class, type or colour does not count; those fields are
                        // copied only when one of the five compared fields differs.
                        _log.InfoFormat("O suprimento de identificador {0} da impressora {1} foi modificado.", supply.MIBId, printer.FullName);

                        if (supply.Level != currentSupply.Level)
                            _log.InfoFormat("O nível foi alterado de {0} para {1}", supply.Level, currentSupply.Level);

                        if (supply.Description != currentSupply.Description)
                            _log.InfoFormat("A descrição foi alterada de {0} para {1}", supply.Description, currentSupply.Description);

                        if (supply.MaxCapacity != currentSupply.MaxCapacity)
                            _log.InfoFormat("A capacidade máxima foi alterada de {0} para {1}", supply.MaxCapacity, currentSupply.MaxCapacity);

                        if (supply.SerialNumber != currentSupply.SerialNumber)
                            _log.InfoFormat("O número de série foi alterado de {0} para {1}", supply.SerialNumber, currentSupply.SerialNumber);

                        if (supply.Unit != currentSupply.Unit)
                            _log.InfoFormat("A unidade foi alterada de {0} para {1}", supply.Unit, currentSupply.Unit);

                        // The stored object is updated in place and queued itself, so references
                        // already held stay valid; Sent is reset so it is reported again.
                        supply.Sent = false;
                        supply.Level = currentSupply.Level;
                        supply.Description = currentSupply.Description;
                        supply.Class = currentSupply.Class;
                        supply.Type = currentSupply.Type;
                        supply.MaxCapacity = currentSupply.MaxCapacity;
                        supply.SerialNumber = currentSupply.SerialNumber;
                        supply.Unit = currentSupply.Unit;
                        supply.ColorIndex = currentSupply.ColorIndex;
                        supply.ColorDescription = currentSupply.ColorDescription;
                        supply.DateOfCapture = currentSupply.DateOfCapture;

                        printer.SuppliesToSent.Add(supply);

                        hasChanges = true;
                    }
                });

                // At most one persist call per run, made only after new or changed supplies.
                if (hasChanges || newSuppliesCount > 0)
                    _localAdminService.UpdateSupplies(printer);

                if (newSuppliesCount == 0)
                    _log.InfoFormat("Nenhum suprimento novo foi encontrado na impressora {0}", printer.FullName);
            }
        }

        /// <summary>
        /// For one model, adds a magenta supply read by walking from the supply table up to the
        /// colour table, but only when the normal scan found none.
        /// </summary>
        private static void GetHPOfficejetMagentaSupply(LocalPrinterVO printer, List<LocalSupplyVO> currentSupplies)
        {
            // Para a impressora HP Officejet 8600 N911a, precisamos carregar manualmente o suprimento refente ao Magenta

            if (string.IsNullOrWhiteSpace(printer.Manufacturer)) return;
            // The manufacturer match ignores case, while the model must match exactly.
            if (printer.Manufacturer.ToLower() != "hp") return;
            if (printer.Model != "Officejet 8600 N911a") return;

            try
            {
                // A description that equals or contains lower-case "magenta" skips the walk. A
                // null description throws here, and the catch logs it.
                if (currentSupplies.Exists(supply => supply.Description == "magenta" || supply.Description.Contains("magenta")))
                    return;

                // Walk results are keyed by OID text without a leading dot; the formatted keys
                // below use row suffix .0.4. Any missing key throws and is logged, and then
                // nothing is added.
                IDictionary<string, string> result = SnmpHelper.Walk(printer, "1.3.6.1.2.1.43.11.1.1", "1.3.6.1.2.1.43.12");

                // The fixed MIBId 4 lets each run's merge match the same stored supply;
                // ColorDescription is left unset.
                LocalSupplyVO s = new LocalSupplyVO()
                {
                    MIBId = 4,
                    DateOfCapture = DateTime.Now,
                    Description = result[string.Format("1.3.6.1.2.1.43.11.1.1.{0}.0.4", 6)],
                    Level = Convert.ToInt32(result[string.Format("1.3.6.1.2.1.43.11.1.1.{0}.0.4", 9)]),
                    Class = SupplyClass.SupplyThatIsConsumed,
                    MaxCapacity = Convert.ToInt32(result[string.Format("1.3.6.1.2.1.43.11.1.1.{0}.0.4", 8)]),
                    Type = (SupplyType)Convert.ToInt32(result[string.Format("1.3.6.1.2.1.43.11.1.1.{0}.0.4", 5)]),
                    Unit = (SupplyUnit)Convert.ToInt32(result[string.Format("1.3.6.1.2.1.43.11.1.1.{0}.0.4", 7)])
                };

                currentSupplies.Add(s);
            }
            catch (Exception exc)
            {
                _log.Error("Erro ao tentar capturar suprimento magenta da HP Officejet 8600 N911a. Detalhes: " + exc.GetDetailedMessage(true));
            }
        }

        /// <summary>
        /// Six fixed private queries, each passed a group number, a row and a fixed MIBId so merges
        /// recognise the supply across runs. Any query returning null is left out.
        /// </summary>
        private static List<LocalSupplyVO> GetOKIPrivateMibSupplies(SnmpHelper snmpHelper)
        {
            // Trecho para capturar suprimentos das impressoras OKI que não retornam informações corretas na MIB pública.

            List<LocalSupplyVO> result = new List<LocalSupplyVO>();

            // BLACK OPC
            LocalSupplyVO s1 = GetOKISupply(snmpHelper, 4, 1, 41, "black", SupplyType.Opc);
            if (s1 != null)
                result.Add(s1);

            // CYAN OPC
            LocalSupplyVO s2 = GetOKISupply(snmpHelper, 4, 2, 42, "cyan", SupplyType.Opc);
            if (s2 != null)
                result.Add(s2);

            // MAGENTA OPC
            LocalSupplyVO s3 = GetOKISupply(snmpHelper, 4, 3, 43, "magenta", SupplyType.Opc);
            if (s3 != null)
                result.Add(s3);

            // YELLOW OPC
            LocalSupplyVO s4 = GetOKISupply(snmpHelper, 4, 4, 44, "yellow", SupplyType.Opc);
            if (s4 != null)
                result.Add(s4);

            // BELT
            LocalSupplyVO s5 = GetOKISupply(snmpHelper, 5, 1, 51, null, SupplyType.TransferUnit);
            if (s5 != null)
                result.Add(s5);

            // FUSER
            LocalSupplyVO s6 = GetOKISupply(snmpHelper, 6, 1, 61, null, SupplyType.Fuser);
            if (s6 != null)
                result.Add(s6);

            return result;
        }

        /// <summary>
        /// Reads used and maximum life from a private table for one group and row, and returns the
        /// remaining life as a percentage, or null when either value is unusable.
        /// </summary>
        private static LocalSupplyVO GetOKISupply(SnmpHelper snmpHelper, int supplyTypeOIDNumber, int supplyMibIndex, int mibId, string colorDescription, SupplyType supplyType)
        {
            LocalSupplyVO result = null;

            try
            {
                // Vida usada
                // Skw3OpcUtilLife in ED-6200
                string oidUsedLife = "1.3.6.1.4.1.2001.1.1.1.1.100.{0}.1.1.{1}.{2}";
                // The placeholders are group, column (3 for used life, 4 for maximum) and row.
                object objUsedLife = snmpHelper.ReadOID(string.Format(oidUsedLife, supplyTypeOIDNumber, 3, supplyMibIndex), false);

                // Vida máxima
                // Skw3OpcUtilPrintableLife in ED-6200
                object objMaxLife = snmpHelper.ReadOID(string.Format(oidUsedLife, supplyTypeOIDNumber, 4, supplyMibIndex), false);

                // Possui vida útil
                if (objUsedLife != null && objMaxLife != null)
                {
                    // A null or empty answer for either value leaves the result null.
                    if (!string.IsNullOrEmpty(objUsedLife.ToString()) && !string.IsNullOrEmpty(objMaxLife.ToString()))
                    {
                        // A non-numeric answer makes Convert.ToInt32 throw, the catch swallows it,
                        // and null is returned.
                        int intUsedLife = Convert.ToInt32(objUsedLife);
                        int intMaxLife = Convert.ToInt32(objMaxLife);

                        // Negative used life, a non-positive maximum, or used above maximum all
                        // give null.
                        if (intUsedLife >= 0 && intMaxLife > 0)
                        {
                            if (intUsedLife <= intMaxLife)
                            {
                                // occupiedPoints is the life still left; e.g. used 2500 of 10000
                                // leaves 7500, giving 75, and used equal to maximum gives 0.
                                int occupiedPoints = intMaxLife - intUsedLife;
                                int levelPercentage = 0;

                                // Convert.ToInt32 rounds to the nearest integer; e.g. 20001 of
                                // 30000 is 66.67 and becomes 67.
                                if (occupiedPoints > 0)
                                    levelPercentage = Convert.ToInt32(((double)occupiedPoints / intMaxLife) * 100);

                                // Description and MaxCapacity keep their defaults; the level is
                                // always a percentage.
                                result = new LocalSupplyVO()
                                {
                                    Class = SupplyClass.SupplyThatIsConsumed,
                                    ColorDescription = colorDescription,
                                    DateOfCapture = DateTime.Now,
                                    Level = levelPercentage,
                                    MIBId = mibId,
                                    Type = supplyType,
                                    Unit = SupplyUnit.Percent
                                };
                            }
                        }
                    }
                }
            }
            catch {}

            return result;
        }

        /// <summary>
        /// Splits a status byte string into records, takes a one-byte identifier before each record
        /// and a numeric value after it, and returns the values as percentages keyed by
        /// BrotherSupplyInfoType.
        /// </summary>
        private static Dictionary<BrotherSupplyInfoType, int> DecodeBrotherSuppliesValues(string mibStr)
        {
            // Normalised copy, used only for the hex test.
            string innerStr = mibStr.Replace("-", "").Replace(" ", "").Trim().ToUpper();

            // Hex text is parsed from the original string with dashes turned into spaces, not
            // upper-cased; anything else goes through StringToHex. The parsing below expects
            // two-character tokens separated by single spaces.
            string input = StringIsInHexFormat(innerStr) ? mibStr.Replace("-", " ").Trim() : mibStr.StringToHex();

            List<int> ixs = new List<int>();

            // Collects every start position of the marker, resuming each search one character past
            // the last hit; input without it gives an empty result.
            for (int ix = 0; ; ix = input.IndexOf("01 04", ix) + 1) {
                if (input.IndexOf("01 04", ix) != -1)
                    ixs.Add(input.IndexOf("01 04", ix));
                else
                    break;
            }

            Dictionary<BrotherSupplyInfoType, int> result = new Dictionary<BrotherSupplyInfoType, int>();

            for (int i = 0; i < ixs.Count; i++)
            {
                // The identifier is the token before the marker, skipping one space; a marker at
                // position 0 gets "00", which no case matches.
                string ident = ixs[i] == 0 ? "00" : input.Substring(ixs[i] - 3, 2).Trim();
                // The body runs from after the marker and its space to just before the next
                // marker, so it ends with the next record's identifier; the last record runs to
                // one character before the end.
                int last = i == ixs.Count - 1 ? input.Length : ixs[i + 1];
                string final = input.Substring(ixs[i] + 6, last - ixs[i] - 7);

                // Drops the last token, joins the remaining hex digits and converts them. E.g. "6F
                // 01 04 00 00 00 32 70 01 04 …" gives identifier "6F" and body "00 00 00 32 70",
                // and "00000032" is converted.
                string strValueConverted = final.Substring(0, final.LastIndexOf(" ")).Replace(" ", "").HexToDecimal().ToString();

                // Decimal text longer than five characters is skipped.
                if (strValueConverted.Length <= 5)
                {
                    int value = 0;

                    try
                    {
                        value = int.Parse(strValueConverted);

                        // Values above 100, or the text "0100", are divided by 100 with integer
                        // division: 5000 gives 50, 150 gives 1. A value still above 100, e.g.
                        // 12345 giving 123, is skipped, as is any parse failure.
                        if (value > 100 || strValueConverted == "0100")
                            value = value / 100;

                        if (value > 100)
                            continue;
                    }
                    catch
                    {
                        continue;
                    }

                    // Tabela no link: http://www.circitor.fr/Mibs/Html/B/BROTHER-PRTG-MIB.php
                    // Ou em: http://forums.sagemcom.com/hpnp/topic-4735-versions-of-brother-p-touch-enterprise-wide-label-printing-system-p-touch/
                    // Nas pesquisas estas são as melhores e mais confiáveis fontes de informação sobre os códigos utilizados para leitura dos suprimentos Brother
       
                    // 40H - Percentage-type life left of Drum unit, ... 
                    // 41H - Negative value of number of sheets printed by Drum unit.
                    // 6EH Toner cartridge type
                    // 6FH Percentage-type life left of black Toner cartridge
                    // 70H Percentage-type life left of Cyan Toner cartridge (Color device)
                    // 71H Percentage-type life left of Magenta Toner cartridge (Color device)
                    // 72H Percentage-type life left of Yellow Toner cartridge (Color device)
                    // 79H Percentage-type life life left of Cyan Drum unit (Color device)
                    // 7AH Percentage-type life left of Magenta Drum unit (Color device)
                    // 7BH Percentage-type life left of Yellow Drum unit (Color device)
                    // 7DH Drum unit type
                    // 80H Percentage-type life left of Drum unit, ...
                    // 81H Percentage-type life left of Black Toner cartridge (Mono device) or Black ink cartridge (Color device)
                    // 82H Ink cartridge type (Color device)
                    // 83H Number of login
                    // 8AH	Percentage-type life left of Drum unit remaining
                    
                    switch (ident)
                    {
                        // OPC BLACK
                        case "41":
                        // Both identifiers write the same key, and the indexer overwrites, so the
                        // later record in the string wins; unlisted identifiers are ignored.
                        case "80":
                            result[BrotherSupplyInfoType.BlackDrumLife] = value;
                            break;
                        // TONER BLACK
                        case "6F":
                            result[BrotherSupplyInfoType.BlackTonerLife] = value;
                            break;
                        // TONER CYAN
                        case "70":
                            result[BrotherSupplyInfoType.CyanTonerLife] = value;
                            break;
                        // TONER MAGENTA
                        case "71":
                            result[BrotherSupplyInfoType.MagentaTonerLife] = value;
                            break;
                        // TONER YELLOW
                        case "72":
                            result[BrotherSupplyInfoType.YellowTonerLife] = value;
                            break;
                        // OPC CIAN
                        case "79":
                            result[BrotherSupplyInfoType.CyanDrumLife] = value;
                            break;
                        // OPC MAGENTA
                        case "7A":
                            result[BrotherSupplyInfoType.MagentaDrumLife] = value;
                            break;
                        // OPC YELLOW
                        case "7B":
                            result[BrotherSupplyInfoType.YellowDrumLife] = value;
                            break;
                        // TONER OR INK BLACK
                        case "81":
                            result[BrotherSupplyInfoType.BlackTonerOrInkLife] = value;
                            break;
                        default:
                            break;
                    }
                }
            }

            // Keys exist only for identifiers seen with acceptable values, which is why callers
            // check ContainsKey.
            return result;
        }

        /// <summary>
        /// True only if every character is in _validHexChars; an empty string also returns true.
        /// </summary>
        private static bool StringIsInHexFormat(string inputStr)
        {
            foreach (char chr in inputStr)
            {
                if (!_validHexChars.Contains(chr))
                    return false;
            }
    
            return true;
        }

        #region Suprimentos HP Laserjet P2055DN

        /// <summary>
        /// Obtém o nível do toner contido retornado no OID 1.3.6.1.4.1.11.2.3.9.4.2.1.127.20.0, referente a impressora HP Laserjet P2055DN.
        /// </summary>
        /// <param name="resultReadOID">A string retornada pelo OID 1.3.6.1.4.1.11.2.3.9.4.2.1.127.20.0 para a impressora HP Laserjet P2055DN. Esse estudo fez-se importante, pois sua leitura retornava "-2" para a MaxCapacity e "-2" para o Level do objeto SNMP 1.3.6.1.2.1.43.11.1.1.</param>
        /// <returns>O nível atual do toner. Se não for possível realizar a conversão, retorna null.</returns>
        public static int? GetLevelSupply_HPLASERJET_P2055DN(string resultReadOID)
        {
            int intResult = 0;

            if (string.IsNullOrWhiteSpace(resultReadOID)) return null; // Cannot convert to level in HP Laserjet P2055DN

            // LastIndexOf uses the final occurrence when the key repeats.
            int stringTonerLevel = resultReadOID.LastIndexOf("tonerLevel=");

            if (stringTonerLevel < 0) return null; // Cannot convert to level in HP Laserjet P2055DN
            
            // Skips the 11 characters of "tonerLevel=".
            string stringLevel = resultReadOID.Substring(stringTonerLevel + 11);
            int virgula = stringLevel.IndexOf(",");
            // The value ends at the next comma, or runs to the end of the string if there is none.
            // E.g. "a=1,tonerLevel=45,b=2" gives "45". A comma right after the key is not trimmed,
            // so TryParse fails.
            if (virgula > 0)
                stringLevel = stringLevel.Substring(0, virgula);    // texto entre "tonerLevel=" e a próxima "," que aparece na string retornada.

            if (!int.TryParse(stringLevel, out intResult)) return null; // Cannot convert to level in HP Laserjet P2055DN

            // Only 0 to 100 inclusive is returned; anything else gives null.
            if (intResult < 0 || intResult > 100) return null; // Cannot convert to level in HP Laserjet P2055DN

            return intResult;
        }

        #endregion
    }
}
