using System;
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

        /// <summary>
        /// Sends a PJL string as a RAW job and reads the printer's reply through a handle to that
        /// job. Returns false with a null response if any step fails.
        /// </summary>
        public static bool SendPjl(string printer, string pjl, out string response)
        {
            response = null;
            IntPtr hPrinter;
            if (!OpenPrinter(printer.Normalize(), out hPrinter, IntPtr.Zero))
            {
                return false;
            }

            var di = new DOCINFOA()
            {
                pDocName = "TEST",
                pDataType = "RAW"
            };

            var jobId = StartDocPrinter(hPrinter, 1, di);
            // StartDocPrinter returns the job id, and 0 or less means the job was not created.
            if (jobId <= 0)
            {
                ClosePrinter(hPrinter);
                return false;
            }

            // The count is pjl.Length in characters. It matches the bytes sent only when each
            // character marshals to one ANSI byte.
            if (!WritePrinter(hPrinter, pjl, pjl.Length, out _))
            {
                ClosePrinter(hPrinter);
                return false;
            }

            IntPtr hPrinterPjl;
            // The name "printer,Job N" opens that specific job, so ReadPrinter returns the
            // device's answer to it.
            if (!OpenPrinter(string.Format("{0},Job {1}", printer, jobId).Normalize(), out hPrinterPjl, IntPtr.Zero))
            {
                ClosePrinter(hPrinter);
                return false;
            }

            // The reply is capped at the buffer capacity of 65536, and anything longer is cut off.
            var sb = new System.Text.StringBuilder(65536);
            // A read that succeeds with zero bytes still counts as a failure.
            var ok = ReadPrinter(hPrinterPjl, sb, sb.Capacity, out var _bytesRead) && _bytesRead > 0;

            // Ends the document first, then closes the job handle before the printer handle it
            // belongs to.
            EndDocPrinter(hPrinter);
            ClosePrinter(hPrinterPjl);
            ClosePrinter(hPrinter);

            if (ok)
            {
                response = sb.ToString();
            }

            return ok;
        }

        /// <summary>
        /// Sequential ANSI layout matching DOC_INFO_1. pOutputFile stays null, so output goes to
        /// the device rather than to a file.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private class DOCINFOA
        {
            [MarshalAs(UnmanagedType.LPStr)]
            public string pDocName;

            [MarshalAs(UnmanagedType.LPStr)]
            public string pOutputFile;

            [MarshalAs(UnmanagedType.LPStr)]
            public string pDataType;
        }
    }
}
