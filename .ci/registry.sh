#!/bin/bash
# Writes the installation's registry values that the library reads (HKLM\SOFTWARE\ZalvoLin, kept by
# Mono under /etc/mono/registry): the work folder (log files under $WORK/log), the installation
# point and the NetClient version.
set -e
WORK=${GARNETEC_WORK:-/var/tmp/garnetec}
mkdir -p "$WORK"
csharp -e "var key = @\"HKEY_LOCAL_MACHINE\\SOFTWARE\\ZalvoLin\";
Microsoft.Win32.Registry.SetValue(key, \"WorkFolderClient\", \"$WORK\");
Microsoft.Win32.Registry.SetValue(key, \"InstallationPointClient\", \"PI-0001\");
Microsoft.Win32.Registry.SetValue(key, \"NetClientServiceVersion\", \"1.0.0\");"
echo "Registro: pasta de trabalho $WORK."
