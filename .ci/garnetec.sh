#!/bin/bash
# Starts GARNETEC under mono-service, Debug on, with its stand-ins: the portal (stubs/Portal on
# port 18090, the endpoint of App.config; meter 1 answers "1;true;24") and the USB printers of
# stubs/winspool/printers.txt (or of WINSPOOL_PRINTERS), after the registry values the library
# reads (.ci/registry.sh; its log files go to $GARNETEC_WORK/log/LinkService). Uploads land in
# $RUN/portal, the event log in $RUN/eventlog; it runs from a copy of the build in $RUN/bin, whose
# GARNETEC.exe.config the service updates. Stop: kill $(cat $RUN/garnetec.lock) $(cat $RUN/portal.pid)
set -e
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
RUN=${GARNETEC_RUN:-/var/tmp/garnetec-run}
BIN="$RUN/bin"
mkdir -p "$RUN/portal" "$RUN/eventlog"
rm -rf "$BIN" && cp -r "$ROOT/src/GARNETEC/bin/Debug/net48" "$BIN"
bash "$ROOT/.ci/registry.sh"
[ -f "$RUN/bilhetadores.txt" ] || echo "1;true;24" > "$RUN/bilhetadores.txt"

mono "$ROOT/stubs/Portal/bin/Debug/net48/Portal.exe" 18090 "$RUN/portal" "$RUN/bilhetadores.txt" > "$RUN/portal.log" 2>&1 &
echo $! > "$RUN/portal.pid"

sed -i 's/key="Debug" value="false"/key="Debug" value="true"/' "$BIN/GARNETEC.exe.config"
# a lock left by a service that was killed without stopping keeps mono-service from starting
[ -f "$RUN/garnetec.lock" ] && ! kill -0 "$(cat "$RUN/garnetec.lock")" 2> /dev/null && rm -f "$RUN/garnetec.lock"
cd "$BIN"
WINSPOOL_PRINTERS=${WINSPOOL_PRINTERS:-$ROOT/stubs/winspool/printers.txt} MONO_EVENTLOG_TYPE=local:$RUN/eventlog MONO_IOMAP=all \
    mono-service -l:"$RUN/garnetec.lock" -d:"$BIN" GARNETEC.exe
echo "GARNETEC iniciado: envios em $RUN/portal, eventos em $RUN/eventlog, configuração em $BIN/GARNETEC.exe.config."
