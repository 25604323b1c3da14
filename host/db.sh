#!/bin/bash
# Starts (or stops) a private MariaDB for the sites: its own data folder (.data/mysql) and port 3307.
# The first start creates the databases "web" and "website" from db/web.sql and db/website.sql.
# "db.sh reset" drops and recreates them from the schema.
set -e
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
DATA="$ROOT/.data/mysql"
SOCK="$ROOT/.data/mysql.sock"
PORT=3307
client() { mariadb --no-defaults -S "$SOCK" -uroot "$@"; }
load() {
  for site in web website; do
    [ -f "$ROOT/db/$site.sql" ] || continue
    client -e "drop database if exists $site; create database $site character set utf8mb4 collate utf8mb4_general_ci;"
    client "$site" < "$ROOT/db/$site.sql"
  done
  client -e "create user if not exists 'shop'@'127.0.0.1' identified by 'shop'; grant all on web.* to 'shop'@'127.0.0.1'; grant all on website.* to 'shop'@'127.0.0.1';"
}
case "${1:-start}" in
  start)
    fresh=0
    if [ ! -d "$DATA/mysql" ]; then
      mkdir -p "$DATA"
      mariadb-install-db --no-defaults --datadir="$DATA" --auth-root-authentication-method=normal --skip-test-db --user="$(id -un)" >/dev/null
      fresh=1
    fi
    if ! client -e "select 1" >/dev/null 2>&1; then
      mariadbd --no-defaults --datadir="$DATA" --socket="$SOCK" --port=$PORT --bind-address=127.0.0.1 \
        --pid-file="$ROOT/.data/mysql.pid" --user="$(id -un)" --character-set-server=utf8mb4 \
        --collation-server=utf8mb4_general_ci --lower-case-table-names=1 --log-error="$ROOT/.data/mysql.err" &
      for i in $(seq 60); do client -e "select 1" >/dev/null 2>&1 && break; sleep 0.5; done
    fi
    [ $fresh = 1 ] && load
    true ;;
  reset) load ;;
  stop) [ -f "$ROOT/.data/mysql.pid" ] && kill "$(cat "$ROOT/.data/mysql.pid")" 2>/dev/null || true ;;
esac
