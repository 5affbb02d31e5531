/*
 * Reads string settings from one registry key through a single shared instance, and since each
 * property read goes to the registry again, nothing is cached.
 */
using Microsoft.Win32;

namespace teste
{
    /// <summary>
    /// The installation's values in the registry, under HKEY_LOCAL_MACHINE\SOFTWARE\ZalvoLin. A
    /// missing value reads as null.
    /// </summary>
    public class ZalvoLinRegistry
    {
        private const string KeyName = @"HKEY_LOCAL_MACHINE\SOFTWARE\ZalvoLin";

        private static readonly ZalvoLinRegistry _instance = new ZalvoLinRegistry();

        public static ZalvoLinRegistry Instance
        {
            get { return _instance; }
        }

        public string WorkFolderClient
        {
            get { return Read("WorkFolderClient"); }
        }

        public string InstallationPointClient
        {
            get { return Read("InstallationPointClient"); }
        }

        public string NetClientServiceVersion
        {
            get { return Read("NetClientServiceVersion"); }
        }

        private static string Read(string name)
        {
            // Gives null both when the key is absent and when the name is missing, because the
            // default passed is null, while a non-string value such as a DWORD makes the cast
            // throw.
            return (string)Registry.GetValue(KeyName, name, null);
        }
    }
}
