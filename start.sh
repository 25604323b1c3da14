#!/bin/bash
# Builds everything and starts MariaDB, both sites (fastcgi-mono-server4) and nginx:
#   Web (the shop)             http://127.0.0.1:8080/   admin: /backstage/login.html
#   WebSite (gift-card shop)   http://127.0.0.1:8081/
# "./start.sh stop" stops them.
set -e
ROOT="$(cd "$(dirname "$0")" && pwd)"
D="$ROOT/.data"
stop() {
    [ -f "$D/nginx.pid" ] && kill "$(cat "$D/nginx.pid")" 2>/dev/null || true
    for s in web website mail; do [ -f "$D/$s.pid" ] && kill "$(cat "$D/$s.pid")" 2>/dev/null || true; rm -f "$D/$s.pid"; done
    "$ROOT/host/db.sh" stop
}
if [ "$1" = stop ]; then stop; exit 0; fi
mkdir -p "$D/nginx-tmp"
dotnet build "$ROOT/Shop.sln" -v q -nologo
"$ROOT/host/db.sh" start
site() {
    [ -d "$ROOT/$2/www/bin" ] || return 0
    nohup fastcgi-mono-server4 /applications=/:"$ROOT/$2/www" /socket=tcp:127.0.0.1:$3 \
        > "$D/$1.log" 2>&1 &
    echo $! > "$D/$1.pid"
}
# the gift-card site's mail (web.config's mailSettings) goes to this SMTP sink, which writes it into .data/mail.log
nohup python3 -u -W ignore -m smtpd -n -c DebuggingServer 127.0.0.1:2525 >> "$D/mail.log" 2>&1 &
echo $! > "$D/mail.pid"
site web Web 9000
site website WebSite 9001
sed "s|@ROOT@|$ROOT|g" "$ROOT/host/nginx.conf" > "$D/nginx.conf"
nginx -c "$D/nginx.conf" -p "$D" -e "$D/nginx.err"
for i in $(seq 60); do curl -sf -o /dev/null http://127.0.0.1:8080/backstage/index.html && break; sleep 1; done
echo "Web: http://127.0.0.1:8080/backstage/login.html   WebSite: http://127.0.0.1:8081/"
