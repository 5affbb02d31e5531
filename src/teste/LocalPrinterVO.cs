/*
 * Describes one printer known to the local agent. Fields with numeric JsonProperty keys form the
 * compact JSON payload: identity, counters, pending alerts and supplies, the online flag and the
 * detection type. Fields marked JsonIgnore hold local-only state, such as credentials, mapping
 * rules, the full alert and supply lists, polling flags and per-printer lock objects. Every
 * collection starts empty, so callers can add to it without a null check. FullName joins the
 * identity fields into a readable label.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace teste
{
    public class LocalPrinterVO
    {
        /// <summary>
        /// PrinterID is never serialized, so a deserialized instance has 0 here until it is set
        /// locally.
        /// </summary>
        [JsonIgnore()]
        public long PrinterID;
        [JsonProperty("0")]
        public PrinterType Type;
        [JsonProperty("1")]
        public string Manufacturer;
        [JsonProperty("2")]
        public string Model;
        [JsonProperty("3")]
        public long ModelID;
        [JsonProperty("4")]
        public string SerialNumber;
        [JsonProperty("5")]
        public string IPAddress;
        [JsonProperty("6")]
        public string MacAddress;
        [JsonProperty("7")]
        public string Location;
        [JsonProperty("8")]
        public bool Monitored;
        /// <summary>
        /// Keys are short numeric strings rather than member names, so renaming a field keeps the
        /// JSON unchanged, but changing a key number changes the payload.
        /// </summary>
        [JsonProperty("9")]
        public List<CounterVO> Counters = new List<CounterVO>();
        [JsonProperty("10")]
        public List<MIBAlertVO> MIBAlertsToSent = new List<MIBAlertVO>();
        [JsonProperty("11")]
        public List<USBAlertVO> USBAlertsToSent = new List<USBAlertVO>();
        [JsonProperty("12")]
        public bool Online = true;
        [JsonProperty("13")]
        public List<LocalSupplyVO> SuppliesToSent = new List<LocalSupplyVO>();

        [JsonProperty("14")]
        public PrinterDetectionType DetectionType;

        [JsonIgnore()]
        public string URLCounters;
        [JsonIgnore()]
        public SnmpCredentialVO SnmpCredential;
        [JsonIgnore()]
        public HTTPCredentialVO HTTPCredential;
        [JsonIgnore()]
        public PrinterLanguage Language;
        /// <summary>
        /// The full alert and supply lists stay local; only the ToSent lists under keys 10, 11 and
        /// 13 appear in the JSON.
        /// </summary>
        [JsonIgnore()]
        public List<MIBAlertVO> MIBAlerts = new List<MIBAlertVO>();
        [JsonIgnore()]
        public List<USBAlertVO> USBAlerts = new List<USBAlertVO>();
        [JsonIgnore()]
        public List<LocalSupplyVO> Supplies = new List<LocalSupplyVO>();
        [JsonIgnore()]
        public List<PrinterInputVO> Inputs = new List<PrinterInputVO>();
        [JsonIgnore()]
        public List<OIDVO> CounterOIDs = new List<OIDVO>();
        [JsonIgnore()]
        public List<HTMLMappingVO> HTMLs = new List<HTMLMappingVO>();
        [JsonIgnore()]
        public List<JSONMappingVO> JSONs = new List<JSONMappingVO>();
        [JsonIgnore()]
        public List<XMLMappingVO> XMLs = new List<XMLMappingVO>();
        /// <summary>
        /// MinValue stands for a printer that has not communicated since this object was created.
        /// </summary>
        [JsonIgnore()]
        public DateTime LastCommunication = DateTime.MinValue;

        /// <summary>
        /// Starts as InvalidDNSName, so a printer that was never polled reports that status rather
        /// than a success value.
        /// </summary>
        [JsonIgnore()]
        public PrinterCommunicationStatus LastCommunicationStatus = PrinterCommunicationStatus.InvalidDNSName;
        [JsonIgnore()]
        public bool Selected;
        [JsonIgnore()]
        public string UsbPath;
        [JsonIgnore()]
        public string UsbDescription;
        [JsonIgnore()]
        public bool HadUSBResponse;
        [JsonIgnore()]
        public DateTime LastCommunicationTry;
        [JsonIgnore()]
        public bool InTheCountersSlowPool;
        [JsonIgnore()]
        public bool InTheAlertsSlowPool;
        [JsonIgnore()]
        public bool? IsHomologated;

        /// <summary>
        /// Each printer has its own lock objects, and they are excluded from JSON, so a freshly
        /// deserialized instance gets new ones.
        /// </summary>
        [JsonIgnore()]
        public object LockAlerts = new object();
        [JsonIgnore()]
        public object LockSupplies = new object();
        [JsonIgnore()]
        public object LockPJLCommands = new object();

        [JsonIgnore()]
        public bool IsProcessingCounters;

        [JsonIgnore()]
        public int SNMPTimeout = 3000;

        [JsonIgnore()]
        public int SNMPRetries = 1;

        [JsonIgnore()]
        public string FullName
        {
            get
            {
                // Null parts concatenate as empty text: Manufacturer "X" with a null Model gives
                // "X  Nº de série: " followed by the serial.
                return this.Manufacturer + " " + this.Model + " Nº de série: " + this.SerialNumber + " IP: " + this.IPAddress;
            }
        }
    }
}
