#!/usr/bin/env bash
# Installs PostgreSQL when it is missing and starts a throw-away cluster on 127.0.0.1 (port PG_PORT, default 54329)
# as the postgres user, with an empty database forooshgah. Prints the cluster's data folder.
set -euo pipefail
if ! ls /usr/lib/postgresql/*/bin/initdb >/dev/null 2>&1; then
  apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq postgresql >/dev/null
fi
PGBIN=$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -1)
PGDATA=${PGDATA_DIR:-$(mktemp -d /tmp/forooshgah-pg.XXXX)}
mkdir -p "$PGDATA"; chown postgres: "$PGDATA"
runuser -u postgres -- "$PGBIN/initdb" -D "$PGDATA" -A trust -U postgres -E UTF8 --locale=C.UTF-8 >/dev/null
runuser -u postgres -- "$PGBIN/pg_ctl" -D "$PGDATA" -l "$PGDATA/log" -w \
  -o "-p ${PG_PORT:-54329} -k $PGDATA -c listen_addresses=127.0.0.1 -c fsync=off -c synchronous_commit=off" start >/dev/null
runuser -u postgres -- "$PGBIN/createdb" -h 127.0.0.1 -p "${PG_PORT:-54329}" forooshgah
echo "$PGDATA"
