#!/bin/bash
# Starts the Firebird 3 server if needed and (re)creates the store of the monitoring engine:
# user GARNETEC and /var/lib/firebird/3.0/data/garnetec.fdb built from src/teste/Schema.sql.
set -e
SCHEMA="$(cd "$(dirname "$0")/.." && pwd)/src/teste/Schema.sql"
DB=/var/lib/firebird/3.0/data/garnetec.fdb

if ! (echo > /dev/tcp/127.0.0.1/3050) 2> /dev/null; then
    /etc/init.d/firebird3.0 start
    for i in $(seq 60); do
        (echo > /dev/tcp/127.0.0.1/3050) 2> /dev/null && break
        sleep 1
    done
fi

# Gives ISC_USER and ISC_PASSWORD of SYSDBA.
source /etc/firebird/3.0/SYSDBA.password

fbsvcmgr localhost:service_mgr -user "$ISC_USER" -password "$ISC_PASSWORD" action_display_user_adm | grep -q '^GARNETEC ' \
    || fbsvcmgr localhost:service_mgr -user "$ISC_USER" -password "$ISC_PASSWORD" action_add_user sec_username GARNETEC sec_password garnetec

# A NetClient stopped with the README's kill removes its lock at once but holds the store until its
# threads wake, up to a minute later; the store is dropped only after it has gone.
for i in $(seq 90); do
    pgrep -f 'mono-service.*NetClient.exe' > /dev/null && [ ! -e "${GARNETEC_WORK:-/var/tmp/garnetec}/netclient.lock" ] || break
    sleep 1
done
if [ -e "$DB" ]; then
    echo 'DROP DATABASE;' | isql-fb -q -user "$ISC_USER" -password "$ISC_PASSWORD" "localhost:$DB"
fi
# Firebird 3 lets only SYSDBA create databases through the server, so the file is created by the
# embedded engine under the name GARNETEC, which makes GARNETEC its owner, and handed to the server.
echo "CREATE DATABASE '$DB' USER 'GARNETEC' DEFAULT CHARACTER SET UTF8;" | isql-fb -q
chown firebird:firebird "$DB"
chmod 660 "$DB"
isql-fb -q -b -user GARNETEC -password garnetec -i "$SCHEMA" "localhost:$DB"
echo "Firebird: banco $DB criado."
