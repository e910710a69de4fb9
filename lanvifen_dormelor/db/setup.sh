#!/usr/bin/env bash
# Prepares the shared database on this machine (PostgreSQL standing in for SQL Anywhere), safe to run
# again: starts PostgreSQL when it is down, creates the role and the database, loads schema.sql and
# writes the ODBC data source that the sample ini names (dsn=lanvifen) into /etc/odbc.ini.
# The role's password is the text pm_open puts in place of the ini's "***".
set -euo pipefail
cd "$(dirname "$0")"
DB=lanvifen
ROLE=lanvifen
PASS='<DB_PASSWORD>'

if ! pg_isready -q -h 127.0.0.1; then
	if command -v pg_lsclusters >/dev/null; then
		read -r ver cluster _ < <(pg_lsclusters -h | head -n 1)
		pg_ctlcluster "$ver" "$cluster" start || service postgresql start
	else
		service postgresql start
	fi
	for _ in $(seq 30); do pg_isready -q -h 127.0.0.1 && break; sleep 1; done
fi

as_pg() { su postgres -c "psql -v ON_ERROR_STOP=1 -qAt $*"; }
if [ "$(as_pg "-c \"SELECT 1 FROM pg_roles WHERE rolname = '$ROLE'\"")" != 1 ]; then
	as_pg "-c \"CREATE ROLE $ROLE LOGIN PASSWORD '$PASS'\""
fi
if [ "$(as_pg "-c \"SELECT 1 FROM pg_database WHERE datname = '$DB'\"")" != 1 ]; then
	as_pg "-c \"CREATE DATABASE $DB OWNER $ROLE\""
fi
PGPASSWORD="$PASS" PGOPTIONS="-c client_min_messages=warning" psql -v ON_ERROR_STOP=1 -q -h 127.0.0.1 -U "$ROLE" -d "$DB" -f schema.sql

# The PostgreSQL ODBC driver as odbcinst.ini names it (the Unicode one when there).
driver=$(grep -o '^\[PostgreSQL Unicode\]' /etc/odbcinst.ini || grep -m1 -o '^\[PostgreSQL[^]]*\]' /etc/odbcinst.ini)
driver=${driver#[}; driver=${driver%]}
[ -n "$driver" ] || { echo "no PostgreSQL driver in /etc/odbcinst.ini" >&2; exit 1; }
touch /etc/odbc.ini
# Drop an earlier [lanvifen] section, then write it again.
awk -v s="[$DB]" '/^\[/ { skip = ($0 == s) } !skip' /etc/odbc.ini > /etc/odbc.ini.new
cat >> /etc/odbc.ini.new <<INI
[$DB]
Description=lanvifen_dormelor shared database
Driver=$driver
Servername=127.0.0.1
Port=5432
Database=$DB
INI
mv /etc/odbc.ini.new /etc/odbc.ini
echo "database $DB ready, ODBC data source $DB ($driver)"
