#!/bin/bash
# Starts the NetClient service under mono-service with its stand-ins: the Firebird store (new,
# with the data of .ci/netclient.sql: an SNMP credential and a general configuration that searches
# 127.0.0.2 to 127.0.0.5) and the stand-in printers (snmpd). Print log files land in
# $WORK/LinkService, logs in $WORK/log/NetClientService. Stop: kill $(cat $WORK/netclient.lock)
set -e
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
export GARNETEC_WORK=${GARNETEC_WORK:-/var/tmp/garnetec}
bash "$ROOT/.ci/services.sh"
sed "s#/var/tmp/garnetec/LinkService#$GARNETEC_WORK/LinkService#" "$ROOT/.ci/netclient.sql" \
    | isql-fb -q -user GARNETEC -password garnetec localhost:/var/lib/firebird/3.0/data/garnetec.fdb
mkdir -p "$GARNETEC_WORK/LinkService"

BIN="$ROOT/src/NetClient/bin/Debug/net48"
# a lock left by a service that was killed without stopping keeps mono-service from starting
[ -f "$GARNETEC_WORK/netclient.lock" ] && ! kill -0 "$(cat "$GARNETEC_WORK/netclient.lock")" 2> /dev/null && rm -f "$GARNETEC_WORK/netclient.lock"
cd "$BIN"
MONO_IOMAP=all mono-service -l:"$GARNETEC_WORK/netclient.lock" -d:"$BIN" NetClient.exe
echo "NetClient iniciado: arquivos em $GARNETEC_WORK/LinkService, logs em $GARNETEC_WORK/log/NetClientService."
