/*
 * Wraps winspool.drv through its ANSI entry points to list local printers with their ports, and to
 * send a PJL string as a raw print job and read back the device's reply. GetPrinters makes one
 * call to learn the buffer size and a second to fill an unmanaged buffer. SendPjl opens a printer,
 * starts a document, writes the text, then opens a second handle on that job to read from it. It
 * ends the document and closes both handles afterwards, and each early exit releases what it had
 * opened so far.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace UpUSB
{
    public static class WinSpool
    {

        [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd);

        [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern Int32 StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);

        [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool WritePrinter(IntPtr hPrinter, [MarshalAs(UnmanagedType.LPStr)] string pBytes, Int32 dwCount, out Int32 dwWritten);

        [DllImport("winspool.drv", EntryPoint = "ReadPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool ReadPrinter(IntPtr hPrinter, [MarshalAs(UnmanagedType.LPStr)]System.Text.StringBuilder pBuf, Int32 cbBuf, out Int32 pNoBytesRead);

        [DllImport("winspool.Drv", EntryPoint = "EnumPrintersA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        private static extern bool EnumPrinters(Int32 flags, [MarshalAs(UnmanagedType.LPStr)] string name, Int32 level, IntPtr pPrinterEnum, Int32 cbBuf, out Int32 pcbNeeded, out Int32 pcReturned);

        /// <summary>
        /// Lists the printers installed on this computer (PRINTER_ENUM_LOCAL) as name to port,
        /// e.g. "HP LaserJet P2055dn" to "USB001".
        /// </summary>
        public static Dictionary<string, string> GetPrinters()
        {
            const Int32 PRINTER_ENUM_LOCAL = 2;
            var printers = new Dictionary<string, string>();

            // The first call, with no buffer, only reports the size the list needs.
            EnumPrinters(PRINTER_ENUM_LOCAL, null, 5, IntPtr.Zero, 0, out var needed, out _);
            // A zero size means there are no local printers or the sizing call failed, and an
            // empty dictionary is returned.
            if (needed <= 0)
            {
                return printers;
            }

            // The buffer holds the structures followed by the strings they point to. It must stay
            // allocated until every entry is copied, and it is freed in finally even if marshaling
            // throws.
            var buffer = Marshal.AllocHGlobal(needed);
            try
            {
                if (EnumPrinters(PRINTER_ENUM_LOCAL, null, 5, buffer, needed, out needed, out var returned))
                {
                    for (var i = 0; i < returned; i++)
                    {
                        // Entries sit back to back, so the i-th is at i times the struct size: 20
                        // bytes in a 32-bit process and 32 in a 64-bit one.
                        var info = (PRINTER_INFO_5)Marshal.PtrToStructure(buffer + i * Marshal.SizeOf(typeof(PRINTER_INFO_5)), typeof(PRINTER_INFO_5));
                        // Indexer assignment, so a repeated name overwrites the earlier one
                        // instead of throwing.
                        printers[info.pPrinterName] = info.pPortName;
                    }
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }

            return printers;
        }

        public static bool SendPjl(string printer, string pjl, out string response)
        {
            response = null;
            IntPtr hPrinter;
            // response stays null on every false return.
            if (!OpenPrinter(printer.Normalize(), out hPrinter, IntPtr.Zero))
            {
                return false;
            }

            var di = new DOCINFOA()
            {
                pDocName = "TEST",
                pDataType = "RAW"
            };

            // The RAW data type sends the bytes without driver rendering. The returned job id must
            // be positive because it names the job opened below.
            var jobId = StartDocPrinter(hPrinter, 1, di);
            if (jobId <= 0)
            {
                ClosePrinter(hPrinter);
                return false;
            }

            // dwCount is the length in characters, which equals the ANSI bytes written only for
            // single-byte text.
            if (!WritePrinter(hPrinter, pjl, pjl.Length, out _))
            {
                EndDocPrinter(hPrinter);
                ClosePrinter(hPrinter);
                return false;
            }

            IntPtr hPrinterPjl;
            // A name of the form "printer,Job N" opens a handle to that job, which is used to read
            // what the device sends back.
            if (!OpenPrinter(string.Format("{0},Job {1}", printer, jobId).Normalize(), out hPrinterPjl, IntPtr.Zero))
            {
                EndDocPrinter(hPrinter);
                ClosePrinter(hPrinter);
                return false;
            }

            var sb = new System.Text.StringBuilder(65536);
            // ok needs a successful read and at least one byte, with up to 65536 characters of
            // room.
            var ok = ReadPrinter(hPrinterPjl, sb, sb.Capacity, out var bytesRead) && bytesRead > 0;

            // The document is ended before the handles close, and the job handle closes first.
            EndDocPrinter(hPrinter);
            ClosePrinter(hPrinterPjl);
            ClosePrinter(hPrinter);

            if (ok)
            {
                response = sb.ToString();
            }

            return ok;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class DOCINFOA
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDocName;

            /// <summary>
            /// Left null, so the document goes to the printer's port rather than to a file.
            /// </summary>
            [MarshalAs(UnmanagedType.LPStr)]
            public string pOutputFile;

            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataType;
        }

        /// <summary>
        /// Sequential ANSI layout matching PRINTER_INFO_5, the smallest level that carries the
        /// port. Its strings point into the buffer EnumPrinters filled.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct PRINTER_INFO_5
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string pPrinterName;

            [MarshalAs(UnmanagedType.LPStr)]
            public string pPortName;

            public Int32 Attributes;

            public Int32 DeviceNotSelectedTimeout;

            public Int32 TransmissionRetryTimeout;
        }
    }
}
