#!/bin/bash
# Starts PostgreSQL when it is down and makes sure database $1 exists for the role of the
# config files (ixlelin): "fresh" as $2 drops and remakes it; a new one is loaded from
# db/schema.sql and db/seed.sql.
set -euo pipefail
cd "$(dirname "$0")/.."
DB=$1
as_postgres() { if [ "$(id -u)" = 0 ]; then runuser -u postgres -- "$@"; else sudo -u postgres "$@"; fi; }
if ! pg_lsclusters -h | grep -q online; then
    cluster=$(pg_lsclusters -h | head -1 | awk '{print $1" "$2}')
    # A socket lock left by a server that is gone stops the start when its PID now names another process.
    for lock in /var/run/postgresql/.s.PGSQL.*.lock; do
        [ -e "$lock" ] && [ "$(ps -p "$(head -1 "$lock")" -o comm= 2>/dev/null)" != postgres ] && rm -f "$lock"
    done
    as_postgres pg_ctlcluster $cluster start
fi
for i in $(seq 30); do as_postgres psql -qtAc "SELECT 1" >/dev/null 2>&1 && break; sleep 1; done
as_postgres psql -qtAc "SELECT 1 FROM pg_roles WHERE rolname = 'ixlelin'" | grep -q 1 ||
    as_postgres psql -qc "CREATE ROLE ixlelin LOGIN PASSWORD 'ixlelin'"
if [ "${2:-}" = fresh ]; then as_postgres dropdb --if-exists --force "$DB"; fi
if ! as_postgres psql -qtAc "SELECT 1 FROM pg_database WHERE datname = '$DB'" | grep -q 1; then
    as_postgres createdb -O ixlelin "$DB"
    PGPASSWORD=ixlelin psql -h 127.0.0.1 -U ixlelin -d "$DB" -v ON_ERROR_STOP=1 -q -f db/schema.sql -f db/seed.sql
fi
