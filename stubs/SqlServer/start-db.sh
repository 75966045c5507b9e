#!/bin/bash
# Stand-in for the SQL Server the portal runs on: starts PostgreSQL 15 on 127.0.0.1:$PGPORT (default 5433)
# with its data in $TIMETRACK_PGDATA (default run/pgdata of the repository, made on first use), and on first use
# creates the database timetrack and loads DataLayer/Database/schema.sql and seed.sql through the stand-in.
# `start-db.sh stop` stops it. A second start with the database up does nothing.
set -e
HERE=$(cd "$(dirname "$0")" && pwd)
DATA=${TIMETRACK_PGDATA:-$(cd "$HERE/../.." && pwd)/run/pgdata}
PORT=${PGPORT:-5433}
export PATH=/usr/local/bin:/usr/lib/postgresql/15/bin:$PATH
as_pg() { if [ "$(id -un)" = postgres ]; then bash -c "$1"; else su postgres -s /bin/bash -c "PATH=$PATH; $1"; fi; }

if [ "$1" = stop ]; then
  [ -f "$DATA/postmaster.pid" ] && as_pg "pg_ctl -D '$DATA' -m fast -w stop"
  exit 0
fi
if [ ! -f "$DATA/PG_VERSION" ]; then
  mkdir -p "$DATA"; chown postgres "$DATA"; chmod 700 "$DATA"
  as_pg "initdb -A trust -U postgres -E UTF8 -D '$DATA'" >/dev/null
fi
as_pg "pg_ctl -D '$DATA' status" >/dev/null 2>&1 ||
  as_pg "pg_ctl -D '$DATA' -l '$DATA/server.log' -w -o '-p $PORT -k /tmp -c listen_addresses=127.0.0.1' start" >/dev/null
LOADER=$HERE/bin/loader/SqlServerStandIn.Loader.exe
[ -f "$LOADER" ] || dotnet build "$HERE/Loader/Loader.csproj" -o "$HERE/bin/loader" -nologo -v q >/dev/null
DB=$HERE/../../DataLayer/Database
mono "$LOADER" "Data Source=127.0.0.1,$PORT;Initial Catalog=timetrack;User ID=postgres;Password=" "$DB/schema.sql" "$DB/seed.sql"
