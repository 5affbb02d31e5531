#!/bin/bash
# Starts what the tests and the NetClient run use: the Firebird store (recreated empty), the
# stand-in network printers (snmpd on 127.0.0.2 to 127.0.0.4), the installation's registry
# values (.ci/registry.sh) and, for the installer dialog's test, an X display (Xvfb on :99).
set -e
ROOT="$(cd "$(dirname "$0")/.." && pwd)"

bash "$ROOT/.ci/firebird.sh"

for printer in hp:2 lexmark:3 unknown:4; do
    name=${printer%%:*}
    pidfile=/tmp/snmpd-$name.pid
    [ -f $pidfile ] && pkill -x snmpd -F $pidfile 2> /dev/null && sleep 0.5
    snmpd -f -Lo -C -c "$ROOT/stubs/printers/$name.conf" -p $pidfile udp:127.0.0.${printer##*:}:161 > /tmp/snmpd-$name.log 2>&1 &
done
# a socket or lock left by an X server that no longer runs would keep a new one from starting
if ! pgrep -x Xvfb > /dev/null; then
    rm -f /tmp/.X99-lock /tmp/.X11-unix/X99
    (Xvfb :99 -nolisten tcp > /tmp/xvfb.log 2>&1 &)
fi
sleep 1.5
for i in $(seq 20); do [ -e /tmp/.X11-unix/X99 ] && break; sleep 0.5; done
[ -e /tmp/.X11-unix/X99 ] || { cat /tmp/xvfb.log; echo "Xvfb não abriu o display :99."; exit 1; }

bash "$ROOT/.ci/registry.sh"
echo "Serviços prontos: Firebird, impressoras em 127.0.0.2-4 e display :99."
