/*
 * Maps credentials, printers, configurations, alerts and supplies to and from SQL tables. Public
 * methods build their statements and pass them to a few private helpers. Parameters turns
 * name/value pairs into parameters, and Save turns column/value pairs into an INSERT ... RETURNING
 * or an UPDATE. Execute, Scalar, Count and Query run one statement each through InTransaction.
 * Work whose statements must commit together, such as saving a configuration in use or rewriting a
 * printer's alerts, passes one transaction to the helpers directly. Printer reads build each VO
 * from one joined row, then fill its alerts and supplies through ForEachPrinterRow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Newtonsoft.Json;
using Spring.Data.Common;

namespace teste
{
    /// <summary>
    /// The store of the monitoring engine, in SQL on Firebird (tables in Schema.sql). Each call
    /// opens its own connection from DbProvider and runs in one transaction.
    /// </summary>
    public class LocalAdminDAO : ILocalAdminDAO
    {
        /// <summary>
        /// Left joins, so a printer with no credential still comes back, with NULL in the
        /// credential columns. The joined columns keep the names they have in their own tables
        /// (SNMPDESCRIPTION, USERNAME, ...). That lets ReadPrinter pass the same row to
        /// ReadSnmpCredential and ReadHTTPCredential. Each printer query appends its own WHERE and
        /// ORDER BY to this text.
        /// </summary>
        private const string SelectPrinters =
            "SELECT P.*, S.SNMPDESCRIPTION, S.COMMUNITY, S.SNMPVERSION, H.HTTPDESCRIPTION, H.USERNAME, H.PASSWORD FROM PRINTER P " +
            "LEFT JOIN SNMP_CREDENTIAL S ON S.SNMPCREDENTIALID = P.SNMPCREDENTIALID " +
            "LEFT JOIN HTTP_CREDENTIAL H ON H.HTTPCREDENTIALID = P.HTTPCREDENTIALID";

        /// <summary>
        /// Source of connections, commands and parameter objects; it must be set before any method
        /// here is called.
        /// </summary>
        public IDbProvider DbProvider { get; set; }

        #region HTTP credentials

        public HTTPCredentialVO SaveHTTPCredential(HTTPCredentialVO httpCredential)
        {
            // Save inserts when HTTPCredentialID is 0 and updates otherwise. The ID it returns is
            // written back, so saving the same VO again updates the row it just created instead of
            // adding another.
            httpCredential.HTTPCredentialID = InTransaction(transaction => Save(transaction, "HTTP_CREDENTIAL", "HTTPCREDENTIALID", httpCredential.HTTPCredentialID,
                "HTTPDESCRIPTION", httpCredential.Description, "USERNAME", httpCredential.UserName, "PASSWORD", httpCredential.Password));
            return httpCredential;
        }

        public List<HTTPCredentialVO> FindAllHttpCredentials()
        {
            // Every credential sorted by description; an empty table gives an empty list, not
            // null.
            return Query("SELECT * FROM HTTP_CREDENTIAL ORDER BY HTTPDESCRIPTION", Parameters(), ReadHTTPCredential);
        }

        public HTTPCredentialVO FindHttpCredentialByID(long httpCredentialID)
        {
            // FirstOrDefault gives null when no row has this ID.
            return Query("SELECT * FROM HTTP_CREDENTIAL WHERE HTTPCREDENTIALID = @ID", Parameters("@ID", httpCredentialID), ReadHTTPCredential).FirstOrDefault();
        }

        public int FindTotalRelatedPrintersWithHttpCredential(HTTPCredentialVO httpCredential)
        {
            // Counts the printers whose HTTPCREDENTIALID points at this credential;
            // LocalAdminService.CanRemove allows removal only when this is 0.
            return Count("SELECT COUNT(*) FROM PRINTER WHERE HTTPCREDENTIALID = @ID", Parameters("@ID", httpCredential.HTTPCredentialID));
        }

        public void RemoveHTTPCredential(HTTPCredentialVO httpCredential)
        {
            Execute("DELETE FROM HTTP_CREDENTIAL WHERE HTTPCREDENTIALID = @ID", Parameters("@ID", httpCredential.HTTPCredentialID));
        }

        #endregion

        #region SNMP credentials

        public SnmpCredentialVO SaveSnmpCredential(SnmpCredentialVO snmpCredential)
        {
            // Same insert-or-update rule as the HTTP credential; the SnmpVersion enum is stored as
            // its int and cast back in ReadSnmpCredential.
            snmpCredential.SnmpCredentialID = InTransaction(transaction => Save(transaction, "SNMP_CREDENTIAL", "SNMPCREDENTIALID", snmpCredential.SnmpCredentialID,
                "SNMPDESCRIPTION", snmpCredential.Description, "COMMUNITY", snmpCredential.Community, "SNMPVERSION", (int)snmpCredential.Version));
            return snmpCredential;
        }

        public List<SnmpCredentialVO> FindAllSnmpCredentials()
        {
            return Query("SELECT * FROM SNMP_CREDENTIAL ORDER BY SNMPDESCRIPTION", Parameters(), ReadSnmpCredential);
        }

        public SnmpCredentialVO FindSnmpCredentialByID(long snmpCredentialID)
        {
            // Null when no row has this ID.
            return Query("SELECT * FROM SNMP_CREDENTIAL WHERE SNMPCREDENTIALID = @ID", Parameters("@ID", snmpCredentialID), ReadSnmpCredential).FirstOrDefault();
        }

        public int FindTotalRelatedPrintersWithSnmpCredential(SnmpCredentialVO snmpCredential)
        {
            // Number of printers still pointing at this SNMP credential.
            return Count("SELECT COUNT(*) FROM PRINTER WHERE SNMPCREDENTIALID = @ID", Parameters("@ID", snmpCredential.SnmpCredentialID));
        }

        public void RemoveSNMPCredential(SnmpCredentialVO snmpCredential)
        {
            Execute("DELETE FROM SNMP_CREDENTIAL WHERE SNMPCREDENTIALID = @ID", Parameters("@ID", snmpCredential.SnmpCredentialID));
        }

        #endregion

        #region Printers

        public LocalPrinterVO SavePrinter(LocalPrinterVO printer)
        {
            // A credential that was never saved (ID 0) is stored as no credential.
            var snmpCredentialID = printer.SnmpCredential != null && printer.SnmpCredential.SnmpCredentialID != 0 ? (object)printer.SnmpCredential.SnmpCredentialID : null;
            // The (object) cast gives both branches of the conditional a common type, so null can
            // be the other branch.
            var httpCredentialID = printer.HTTPCredential != null && printer.HTTPCredential.HTTPCredentialID != 0 ? (object)printer.HTTPCredential.HTTPCredentialID : null;

            // Enums are stored as ints and cast back in ReadPrinter; IsHomologated may be null.
            // Only the PRINTER row is written here; alerts and supplies are saved separately by
            // UpdateAlerts and UpdateSupplies.
            printer.PrinterID = InTransaction(transaction => Save(transaction, "PRINTER", "PRINTERID", printer.PrinterID,
                "SNMPCREDENTIALID", snmpCredentialID, "HTTPCREDENTIALID", httpCredentialID,
                "PRINTERTYPE", (int)printer.Type, "DETECTIONTYPE", (int)printer.DetectionType, "ISHOMOLOGATED", printer.IsHomologated,
                "MONITORED", printer.Monitored, "ONLINE", printer.Online, "LASTCOMMUNICATION", printer.LastCommunication, "SNMPTIMEOUT", printer.SNMPTimeout,
                "MANUFACTURER", printer.Manufacturer, "MODEL", printer.Model, "SERIALNUMBER", printer.SerialNumber, "IPADDRESS", printer.IPAddress,
                "MACADDRESS", printer.MacAddress, "PRINTERLOCATION", printer.Location, "USBPATH", printer.UsbPath, "USBDESCRIPTION", printer.UsbDescription));
            return printer;
        }

        public List<LocalPrinterVO> FindAllPrinters()
        {
            // Printers ordered by ID, each with its credentials from the join.
            var printers = Query(SelectPrinters + " ORDER BY P.PRINTERID", Parameters(), ReadPrinter);
            // false: every printer is loaded, so the alert and supply tables are read whole
            // instead of through an IN list holding every ID.
            FillPrinterAlerts(printers, false);
            FillPrinterSupplies(printers, false);
            return printers;
        }

        public LocalPrinterVO FindPrinterByID(long printerID)
        {
            // FindPrinters returns this printer, or null when the ID is not stored.
            return FindPrinters(" WHERE P.PRINTERID = @ID", Parameters("@ID", printerID));
        }

        public void RemovePrinter(LocalPrinterVO printer)
        {
            // Its alerts and supplies go with it (ON DELETE CASCADE).
            Execute("DELETE FROM PRINTER WHERE PRINTERID = @ID", Parameters("@ID", printer.PrinterID));
        }

        public bool PrinterExists(string ipAddress)
        {
            // True on one or more rows with exactly this IP string.
            return Count("SELECT COUNT(*) FROM PRINTER WHERE IPADDRESS = @IP", Parameters("@IP", ipAddress)) > 0;
        }

        /// <summary>
        /// Finds the saved printer with the serial number of the given one, and with its
        /// manufacturer and model when those are filled.
        /// </summary>
        public LocalPrinterVO FindPrinterByKeyValues(LocalPrinterVO printer)
        {
            var where = " WHERE P.SERIALNUMBER = @SERIALNUMBER";
            var parameters = Parameters("@SERIALNUMBER", printer.SerialNumber);

            // Example: manufacturer filled, model blank. The filter becomes "WHERE P.SERIALNUMBER
            // = @SERIALNUMBER AND P.MANUFACTURER = @MANUFACTURER", so any stored model matches.
            if (!string.IsNullOrWhiteSpace(printer.Manufacturer))
            {
                where += " AND P.MANUFACTURER = @MANUFACTURER";
                parameters.AddWithValue("@MANUFACTURER", printer.Manufacturer);
            }
            if (!string.IsNullOrWhiteSpace(printer.Model))
            {
                where += " AND P.MODEL = @MODEL";
                parameters.AddWithValue("@MODEL", printer.Model);
            }
            // With several matches, the one with the lowest PrinterID wins, since FindPrinters
            // orders by it and takes the first.
            return FindPrinters(where, parameters);
        }

        /// <summary>
        /// True when a printer other than the given one (by PrinterID) has its MAC address.
        /// </summary>
        public bool IsThereAPrinterWithTheSameMacAddress(LocalPrinterVO printer)
        {
            // A blank MAC returns false without touching the database. An unsaved printer has
            // PrinterID 0, so the <> @ID filter then excludes only a row whose ID is 0.
            return !string.IsNullOrWhiteSpace(printer.MacAddress) &&
                   Count("SELECT COUNT(*) FROM PRINTER WHERE MACADDRESS = @MAC AND PRINTERID <> @ID", Parameters("@MAC", printer.MacAddress, "@ID", printer.PrinterID)) > 0;
        }

        /// <summary>
        /// True when a printer other than the given one (by PrinterID) has its serial number.
        /// </summary>
        public bool IsThereAPrinterWithTheSameSerialNumber(LocalPrinterVO printer)
        {
            // Same rule as the MAC check: a blank serial number short-circuits to false, and the
            // printer's own row is left out by ID.
            return !string.IsNullOrWhiteSpace(printer.SerialNumber) &&
                   Count("SELECT COUNT(*) FROM PRINTER WHERE SERIALNUMBER = @SERIALNUMBER AND PRINTERID <> @ID", Parameters("@SERIALNUMBER", printer.SerialNumber, "@ID", printer.PrinterID)) > 0;
        }

        private LocalPrinterVO FindPrinters(string where, IDbParameters parameters)
        {
            // The filter is passed in by the caller; ordering by ID makes the first match the one
            // with the lowest ID.
            var printers = Query(SelectPrinters + where + " ORDER BY P.PRINTERID", parameters, ReadPrinter);
            // true: only the matched printers' alert and supply rows are read, through an IN list
            // of their IDs.
            FillPrinterAlerts(printers, true);
            FillPrinterSupplies(printers, true);
            // Null when nothing matched; extra matches are loaded but dropped.
            return printers.FirstOrDefault();
        }

        #endregion

        #region Configurations

        /// <summary>
        /// The whole VO is kept as JSON in CONFIGDATA. A configuration saved in use takes the
        /// place of the one in use of its type.
        /// </summary>
        public void SaveConfiguration(ConfigurationVO configuration)
        {
            // Saving and clearing the others share one transaction, so the new in-use row and the
            // others being taken out of use commit together.
            InTransaction(transaction =>
            {
                // The VO is serialized before Save assigns a new ID, so a new configuration's JSON
                // holds ConfigurationID 0. ReadConfiguration overwrites ID, type, InUse and
                // CreateDate from their own columns, so those JSON copies never reach a caller.
                configuration.ConfigurationID = Save(transaction, "CONFIGURATION", "CONFIGURATIONID", configuration.ConfigurationID,
                    "CONFIGTYPE", (int)configuration.Type, "INUSE", configuration.InUse, "CREATEDATE", configuration.CreateDate,
                    "CONFIGDATA", JsonConvert.SerializeObject(configuration));
                // Uses the ID Save just returned, so this row is excluded and stays in use.
                if (configuration.InUse)
                    ClearOthersInUse(transaction, configuration.Type, configuration.ConfigurationID);
                // InTransaction needs a result; this work has none, so 0 is returned and ignored.
                return 0;
            });
        }

        public ConfigurationVO FindInUseConfigurationByType(ConfigType type)
        {
            // INUSE alone is the boolean condition. No row in use gives null; if several are,
            // FirstOrDefault takes whichever the database returns first.
            return Query("SELECT * FROM CONFIGURATION WHERE CONFIGTYPE = @TYPE AND INUSE", Parameters("@TYPE", (int)type), ReadConfiguration).FirstOrDefault();
        }

        public List<ConfigurationVO> FindAllConfigurationsByType(ConfigType type)
        {
            // Oldest first by CREATEDATE.
            return Query("SELECT * FROM CONFIGURATION WHERE CONFIGTYPE = @TYPE ORDER BY CREATEDATE", Parameters("@TYPE", (int)type), ReadConfiguration);
        }

        public void RemoveConfiguration(ConfigurationVO configuration)
        {
            Execute("DELETE FROM CONFIGURATION WHERE CONFIGURATIONID = @ID", Parameters("@ID", configuration.ConfigurationID));
        }

        /// <summary>
        /// Putting a configuration in use takes the others of its type out of use.
        /// </summary>
        public void SetInUse(long configurationID, bool inUse)
        {
            InTransaction(transaction =>
            {
                // The flag is set first and the type read afterwards. Example: SetInUse(7, true)
                // marks row 7, then clears INUSE on every other row of row 7's type. SetInUse(7,
                // false) clears only row 7, which can leave that type with none in use.
                Execute(transaction, "UPDATE CONFIGURATION SET INUSE = @INUSE WHERE CONFIGURATIONID = @ID", Parameters("@INUSE", inUse, "@ID", configurationID));
                // For an ID that does not exist, the UPDATE touches nothing and this gives null,
                // so the type check skips clearing.
                var type = Scalar(transaction, "SELECT CONFIGTYPE FROM CONFIGURATION WHERE CONFIGURATIONID = @ID", Parameters("@ID", configurationID));
                if (inUse && type != null)
                    ClearOthersInUse(transaction, (ConfigType)Convert.ToInt32(type), configurationID);
                return 0;
            });
        }

        private void ClearOthersInUse(IDbTransaction transaction, ConfigType type, long configurationID)
        {
            // Clears the flag on every row of the type except the given one, whether or not it was
            // set.
            Execute(transaction, "UPDATE CONFIGURATION SET INUSE = FALSE WHERE CONFIGTYPE = @TYPE AND CONFIGURATIONID <> @ID",
                    Parameters("@TYPE", (int)type, "@ID", configurationID));
        }

        #endregion

        #region Alerts and supplies

        /// <summary>
        /// Saves the printer's MIB and USB alerts. It runs after SetAlertsToSent and before the
        /// file is written, so the alerts queued in MIBAlertsToSent / USBAlertsToSent are recorded
        /// as Sent. An alert that is no longer occurring is dropped when it has now been sent as
        /// ended, or was never sent at all; one that ended after it was queued waits for the
        /// next round.
        /// </summary>
        public void UpdateAlerts(LocalPrinterVO printer)
        {
            // Held through both the list pruning and the database rewrite, so other code that
            // locks LockAlerts cannot change the lists in between.
            lock (printer.LockAlerts)
            {
                printer.MIBAlerts.RemoveAll(alert => !alert.Occurring && (!alert.Sent || printer.MIBAlertsToSent.Contains(alert)));
                // Runs after RemoveAll, so only alerts still in the list get marked. An occurring
                // alert that was queued is stored as Sent = true.
                printer.MIBAlerts.FindAll(alert => printer.MIBAlertsToSent.Contains(alert)).ForEach(alert => alert.Sent = true);
                printer.USBAlerts.RemoveAll(alert => !alert.Occurring && (!alert.Sent || printer.USBAlertsToSent.Contains(alert)));
                printer.USBAlerts.FindAll(alert => printer.USBAlertsToSent.Contains(alert)).ForEach(alert => alert.Sent = true);

                InTransaction(transaction =>
                {
                    // Delete and reinsert: every kept alert is saved with ID 0, so it gets a new
                    // MIBALERTID or USBALERTID on each call, and the tables end up holding exactly
                    // what the lists hold.
                    Execute(transaction, "DELETE FROM MIB_ALERT WHERE PRINTERID = @ID", Parameters("@ID", printer.PrinterID));
                    Execute(transaction, "DELETE FROM USB_ALERT WHERE PRINTERID = @ID", Parameters("@ID", printer.PrinterID));
                    printer.MIBAlerts.ForEach(alert => Save(transaction, "MIB_ALERT", "MIBALERTID", 0, "PRINTERID", printer.PrinterID,
                        "SEVERITY", (int)alert.Severity, "TRAINING", (int)alert.Training, "SUBUNIT", (int)alert.Subunit, "ALERTLOCATION", alert.Location,
                        "CODE", (int)alert.Code, "DESCRIPTION", alert.Description, "OCCURRING", alert.Occurring, "CAPTUREDATE", alert.CaptureDate, "SENT", alert.Sent));
                    printer.USBAlerts.ForEach(alert => Save(transaction, "USB_ALERT", "USBALERTID", 0, "PRINTERID", printer.PrinterID,
                        "CODE", alert.Code, "DESCRIPTION", alert.Description, "OCCURRING", alert.Occurring, "CAPTUREDATE", alert.CaptureDate, "SENT", alert.Sent));
                    return 0;
                });
            }
        }

        public void ExecuteSQLCommand(string command)
        {
            // Runs the given text unchanged, without parameters, in its own transaction; the
            // affected row count is discarded.
            Execute(command, Parameters());
        }

        /// <summary>
        /// Replaces the MIB and USB alerts of the given printers with the stored ones. With
        /// filterSql the query reads only these printers' rows (an IN list of their IDs);
        /// without it, it reads every row and hands out those of the given printers.
        /// </summary>
        public void FillPrinterAlerts(List<LocalPrinterVO> printers, bool filterSql)
        {
            // Cleared first, so calling this again replaces the lists instead of appending
            // duplicates.
            printers.ForEach(printer =>
            {
                printer.MIBAlerts.Clear();
                printer.USBAlerts.Clear();
            });
            // Rows arrive ordered by alert ID. "as string" turns a NULL DESCRIPTION into null,
            // while the Convert calls throw on a NULL column. Numbers are cast back to the enums
            // UpdateAlerts stored them from.
            ForEachPrinterRow(printers, filterSql, "MIB_ALERT", "MIBALERTID", (printer, reader) => printer.MIBAlerts.Add(new MIBAlertVO
            {
                Severity = (SeverityLevel)Convert.ToInt32(reader["SEVERITY"]),
                Training = (TrainingLevel)Convert.ToInt32(reader["TRAINING"]),
                Subunit = (Subunit)Convert.ToInt32(reader["SUBUNIT"]),
                Location = Convert.ToInt32(reader["ALERTLOCATION"]),
                Code = (MIBAlertCode)Convert.ToInt32(reader["CODE"]),
                Description = reader["DESCRIPTION"] as string,
                Occurring = Convert.ToBoolean(reader["OCCURRING"]),
                CaptureDate = Convert.ToDateTime(reader["CAPTUREDATE"]),
                Sent = Convert.ToBoolean(reader["SENT"])
            }));
            // USB alert codes stay plain ints, unlike the MIB enum.
            ForEachPrinterRow(printers, filterSql, "USB_ALERT", "USBALERTID", (printer, reader) => printer.USBAlerts.Add(new USBAlertVO
            {
                Code = Convert.ToInt32(reader["CODE"]),
                Description = reader["DESCRIPTION"] as string,
                Occurring = Convert.ToBoolean(reader["OCCURRING"]),
                CaptureDate = Convert.ToDateTime(reader["CAPTUREDATE"]),
                Sent = Convert.ToBoolean(reader["SENT"])
            }));
        }

        /// <summary>
        /// Inserts the printer's new supplies and updates the others, keeping their SupplyId.
        /// </summary>
        public void UpdateSupplies(LocalPrinterVO printer)
        {
            InTransaction(transaction =>
            {
                // Each new supply (SupplyId 0) is inserted and gets its ID back, so the next call
                // updates that row instead of inserting again. Stored supplies missing from the
                // list are neither updated nor deleted.
                printer.Supplies.ForEach(supply => supply.SupplyId = Save(transaction, "SUPPLY", "SUPPLYID", supply.SupplyId, "PRINTERID", printer.PrinterID,
                    "MIBID", supply.MIBId, "DESCRIPTION", supply.Description, "SUPPLYCLASS", (int)supply.Class, "SUPPLYTYPE", (int)supply.Type,
                    "COLORDESCRIPTION", supply.ColorDescription, "UNIT", (int)supply.Unit, "MAXCAPACITY", supply.MaxCapacity, "SUPPLYLEVEL", supply.Level,
                    "DATEOFCAPTURE", supply.DateOfCapture, "SERIALNUMBER", supply.SerialNumber, "COLORINDEX", supply.ColorIndex, "SENT", supply.Sent));
                return 0;
            });
        }

        /// <summary>
        /// Replaces the supplies of the given printers with the stored ones (filterSql as in
        /// FillPrinterAlerts). A supply not yet sent is queued again in SuppliesToSent.
        /// </summary>
        public void FillPrinterSupplies(List<LocalPrinterVO> printers, bool filterSql)
        {
            // Only Supplies is cleared; SuppliesToSent keeps what it already holds.
            printers.ForEach(printer => printer.Supplies.Clear());
            ForEachPrinterRow(printers, filterSql, "SUPPLY", "SUPPLYID", (printer, reader) =>
            {
                var supply = new LocalSupplyVO
                {
                    SupplyId = Convert.ToInt64(reader["SUPPLYID"]),
                    MIBId = Convert.ToInt32(reader["MIBID"]),
                    Description = reader["DESCRIPTION"] as string,
                    Class = (SupplyClass)Convert.ToInt32(reader["SUPPLYCLASS"]),
                    Type = (SupplyType)Convert.ToInt32(reader["SUPPLYTYPE"]),
                    ColorDescription = reader["COLORDESCRIPTION"] as string,
                    Unit = (SupplyUnit)Convert.ToInt32(reader["UNIT"]),
                    MaxCapacity = Convert.ToInt32(reader["MAXCAPACITY"]),
                    Level = Convert.ToInt32(reader["SUPPLYLEVEL"]),
                    DateOfCapture = Convert.ToDateTime(reader["DATEOFCAPTURE"]),
                    SerialNumber = reader["SERIALNUMBER"] as string,
                    ColorIndex = Convert.ToInt32(reader["COLORINDEX"]),
                    Sent = Convert.ToBoolean(reader["SENT"])
                };
                // The VO goes into both lists, so a later Sent = true on it shows through either
                // list.
                printer.Supplies.Add(supply);
                if (!supply.Sent)
                    printer.SuppliesToSent.Add(supply);
            });
        }

        public void SetAllSuppliesSent(LocalPrinterVO printer)
        {
            // Marks every stored row of the printer, including rows not in printer.Supplies, then
            // mirrors the flag in memory; SuppliesToSent is left unchanged.
            Execute("UPDATE SUPPLY SET SENT = TRUE WHERE PRINTERID = @ID", Parameters("@ID", printer.PrinterID));
            printer.Supplies.ForEach(supply => supply.Sent = true);
        }

        private void ForEachPrinterRow(List<LocalPrinterVO> printers, bool filterSql, string table, string idColumn, Action<LocalPrinterVO, IDataReader> read)
        {
            // No printers means nothing to hand rows to. Returning here also keeps the filtered
            // query from being built with an empty IN list.
            if (printers.Count == 0)
                return;

            var parameters = Parameters();
            var sql = "SELECT * FROM " + table;
            if (filterSql)
                sql += " WHERE PRINTERID IN (" + printers.Select(printer => printer.PrinterID).ToList().CreateDBParametersInList(parameters, "@PRINTERID") + ")";

            // Sorted by the table's own ID column, so each printer's rows are added in ID order.
            Query(sql + " ORDER BY " + idColumn, parameters, reader =>
            {
                var printerID = Convert.ToInt64(reader["PRINTERID"]);
                // Without the filter, rows of printers not in the list match nothing and are
                // skipped. A printer listed twice gets each row twice.
                printers.FindAll(printer => printer.PrinterID == printerID).ForEach(printer => read(printer, reader));
                // Query collects a dummy 0 per row; the list is thrown away.
                return 0;
            });
        }

        #endregion

        #region Rows to VOs

        /// <summary>
        /// Reads by column name, so it works both on HTTP_CREDENTIAL rows and on the joined printer
        /// row.
        /// </summary>
        private static HTTPCredentialVO ReadHTTPCredential(IDataReader reader)
        {
            return new HTTPCredentialVO
            {
                HTTPCredentialID = Convert.ToInt64(reader["HTTPCREDENTIALID"]),
                Description = reader["HTTPDESCRIPTION"] as string,
                UserName = reader["USERNAME"] as string,
                Password = reader["PASSWORD"] as string
            };
        }

        /// <summary>
        /// Like ReadHTTPCredential, it also runs on the joined printer row, whose SNMPCREDENTIALID
        /// comes from the PRINTER table.
        /// </summary>
        private static SnmpCredentialVO ReadSnmpCredential(IDataReader reader)
        {
            return new SnmpCredentialVO
            {
                SnmpCredentialID = Convert.ToInt64(reader["SNMPCREDENTIALID"]),
                Description = reader["SNMPDESCRIPTION"] as string,
                Community = reader["COMMUNITY"] as string,
                Version = (SnmpVersion)Convert.ToInt32(reader["SNMPVERSION"])
            };
        }

        private static LocalPrinterVO ReadPrinter(IDataReader reader)
        {
            // A NULL foreign key gives a null credential instead of one built from the empty
            // joined columns. LASTCOMMUNICATION and the other Convert columns must not be NULL.
            return new LocalPrinterVO
            {
                PrinterID = Convert.ToInt64(reader["PRINTERID"]),
                SnmpCredential = reader["SNMPCREDENTIALID"] == DBNull.Value ? null : ReadSnmpCredential(reader),
                HTTPCredential = reader["HTTPCREDENTIALID"] == DBNull.Value ? null : ReadHTTPCredential(reader),
                Type = (PrinterType)Convert.ToInt32(reader["PRINTERTYPE"]),
                DetectionType = (PrinterDetectionType)Convert.ToInt32(reader["DETECTIONTYPE"]),
                IsHomologated = reader["ISHOMOLOGATED"] == DBNull.Value ? (bool?)null : Convert.ToBoolean(reader["ISHOMOLOGATED"]),
                Monitored = Convert.ToBoolean(reader["MONITORED"]),
                Online = Convert.ToBoolean(reader["ONLINE"]),
                LastCommunication = Convert.ToDateTime(reader["LASTCOMMUNICATION"]),
                SNMPTimeout = Convert.ToInt32(reader["SNMPTIMEOUT"]),
                Manufacturer = reader["MANUFACTURER"] as string,
                Model = reader["MODEL"] as string,
                SerialNumber = reader["SERIALNUMBER"] as string,
                IPAddress = reader["IPADDRESS"] as string,
                MacAddress = reader["MACADDRESS"] as string,
                Location = reader["PRINTERLOCATION"] as string,
                UsbPath = reader["USBPATH"] as string,
                UsbDescription = reader["USBDESCRIPTION"] as string
            };
        }

        /// <summary>
        /// The general configuration comes back as a GeneralConfigVO (callers cast it).
        /// </summary>
        private static ConfigurationVO ReadConfiguration(IDataReader reader)
        {
            // The type comes from its column, not from the JSON, and decides which class to
            // deserialize into.
            var type = (ConfigType)Convert.ToInt32(reader["CONFIGTYPE"]);
            // A NULL CONFIGDATA becomes "{}", which gives a VO with default values.
            var configuration = (ConfigurationVO)JsonConvert.DeserializeObject(reader["CONFIGDATA"] as string ?? "{}",
                type == ConfigType.General ? typeof(GeneralConfigVO) : typeof(ConfigurationVO));
            // These columns override whatever the JSON held, including the ID 0 a new
            // configuration was serialized with.
            configuration.ConfigurationID = Convert.ToInt64(reader["CONFIGURATIONID"]);
            configuration.Type = type;
            configuration.InUse = Convert.ToBoolean(reader["INUSE"]);
            configuration.CreateDate = Convert.ToDateTime(reader["CREATEDATE"]);
            return configuration;
        }

        #endregion

        #region SQL

        /// <summary>
        /// Parameters from pairs of name and value.
        /// </summary>
        private IDbParameters Parameters(params object[] namesAndValues)
        {
            // A fresh parameter set per call; callers may add more with AddWithValue afterwards.
            var parameters = new DbParameters(DbProvider);
            // Reads pairs (name, value); a trailing name with no value indexes past the array and
            // throws.
            for (var i = 0; i < namesAndValues.Length; i += 2)
                parameters.AddWithValue((string)namesAndValues[i], namesAndValues[i + 1]);
            return parameters;
        }

        /// <summary>
        /// Inserts the row when id is 0 and returns the new identity, else updates it. The columns
        /// come as pairs of name and value.
        /// </summary>
        private long Save(IDbTransaction transaction, string table, string idColumn, long id, params object[] columnsAndValues)
        {
            // Example: Save(t, "HTTP_CREDENTIAL", "HTTPCREDENTIALID", 0, "USERNAME", u) collects
            // the column list [USERNAME].
            var columns = new List<string>();
            for (var i = 0; i < columnsAndValues.Length; i += 2)
                columns.Add((string)columnsAndValues[i]);
            // Even positions (column names) get an "@" prefix and odd ones stay values, so each
            // column is bound to a parameter of the same name.
            var parameters = Parameters(columnsAndValues.Select((value, i) => i % 2 == 0 ? "@" + value : value).ToArray());

            // With id 0 the example gives "INSERT INTO HTTP_CREDENTIAL (USERNAME) VALUES
            // (@USERNAME) RETURNING HTTPCREDENTIALID". Scalar reads the new key from the RETURNING
            // clause.
            if (id == 0)
                return Convert.ToInt64(Scalar(transaction, string.Format("INSERT INTO {0} ({1}) VALUES ({2}) RETURNING {3}",
                    table, string.Join(", ", columns), string.Join(", ", columns.Select(column => "@" + column)), idColumn), parameters));

            // The key parameter is added only for UPDATE, after the column list is built, so it
            // never appears in SET.
            parameters.AddWithValue("@" + idColumn, id);
            // With id 5 the example gives "UPDATE HTTP_CREDENTIAL SET USERNAME = @USERNAME WHERE
            // HTTPCREDENTIALID = @HTTPCREDENTIALID", and 5 is returned unchanged.
            Execute(transaction, string.Format("UPDATE {0} SET {1} WHERE {2} = @{2}", table, string.Join(", ", columns.Select(column => column + " = @" + column)), idColumn), parameters);
            return id;
        }

        private T InTransaction<T>(Func<IDbTransaction, T> work)
        {
            using (var connection = DbProvider.CreateConnection())
            {
                connection.Open();
                using (var transaction = connection.BeginTransaction())
                {
                    // If work throws, Commit is skipped and the transaction and connection are
                    // disposed uncommitted.
                    var result = work(transaction);
                    // Commit comes after work has finished, so a Query's reader is fully consumed
                    // before it.
                    transaction.Commit();
                    return result;
                }
            }
        }

        private IDbCommand CreateCommand(IDbTransaction transaction, string sql, IDbParameters parameters)
        {
            var command = DbProvider.CreateCommand();
            // Connection and transaction come from the caller's transaction, so every statement of
            // one InTransaction call shares them.
            command.Connection = transaction.Connection;
            command.Transaction = transaction;
            command.CommandText = sql;
            // Copies each parameter from the Spring set into the provider command.
            for (var i = 0; i < parameters.Count; i++)
                command.Parameters.Add(parameters[i]);
            return command;
        }

        private int Execute(IDbTransaction transaction, string sql, IDbParameters parameters)
        {
            // Returns the affected row count.
            using (var command = CreateCommand(transaction, sql, parameters))
                return command.ExecuteNonQuery();
        }

        private object Scalar(IDbTransaction transaction, string sql, IDbParameters parameters)
        {
            // First column of the first row, or whatever the provider returns when there is none.
            using (var command = CreateCommand(transaction, sql, parameters))
                return command.ExecuteScalar();
        }

        private int Execute(string sql, IDbParameters parameters)
        {
            // Own connection and transaction for a single statement.
            return InTransaction(transaction => Execute(transaction, sql, parameters));
        }

        private int Count(string sql, IDbParameters parameters)
        {
            // Expects a COUNT(*)-style query; its scalar is converted to int.
            return InTransaction(transaction => Convert.ToInt32(Scalar(transaction, sql, parameters)));
        }

        private List<T> Query<T>(string sql, IDbParameters parameters, Func<IDataReader, T> read)
        {
            return InTransaction(transaction =>
            {
                // Every row is read into the list inside the transaction; an empty result gives an
                // empty list.
                var list = new List<T>();
                using (var command = CreateCommand(transaction, sql, parameters))
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                        list.Add(read(reader));
                return list;
            });
        }

        #endregion
    }
}
