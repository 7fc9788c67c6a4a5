#!/usr/bin/env bash
# Sets up the PostgreSQL databases of the program on this machine: starts the server, creates the role pelnolia
# and the databases dbpelnoliacatalog and dbpelnoliaproject from the schema and seeds in src/Pelnolia.ZaldaVan/Data/Database.
# The settings match src/Pelnolia.ZaldaVan/Data/ZaldaVan.config.xml. Running it again changes nothing; databases set up from an older seed
# are brought to the current one.
# Needs Debian's postgresql package and root (it runs psql as the user postgres).
set -e
cd "$(dirname "$0")/.."
data=src/Pelnolia.ZaldaVan/Data/Database

pg_lsclusters -h | while read -r version cluster port status rest; do
  [ "$status" = online ] || pg_ctlcluster "$version" "$cluster" start
done

sql() { su postgres -c "psql -v ON_ERROR_STOP=1 -q -X $*"; }

sql "-c \"DO \\\$\\\$ BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = 'pelnolia') THEN CREATE ROLE pelnolia LOGIN PASSWORD 'pelnolia'; END IF; END \\\$\\\$\""
for db in dbpelnoliacatalog dbpelnoliaproject; do
  [ "$(su postgres -c "psql -tAX -c \"SELECT 1 FROM pg_database WHERE datname = '$db'\"")" = 1 ] || sql "-c 'CREATE DATABASE $db OWNER pelnolia'"
done

PGOPTIONS="-c client_min_messages=warning" PGPASSWORD=pelnolia psql -h localhost -U pelnolia -d dbpelnoliacatalog -v ON_ERROR_STOP=1 -q -X -f "$data/schema.sql" -f "$data/seed-catalog.sql"
PGOPTIONS="-c client_min_messages=warning" PGPASSWORD=pelnolia psql -h localhost -U pelnolia -d dbpelnoliaproject -v ON_ERROR_STOP=1 -q -X -f "$data/schema.sql" -f "$data/seed-users.sql"
echo "db-setup: dbpelnoliacatalog and dbpelnoliaproject ready"
