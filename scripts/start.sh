#!/bin/bash
# Starts the screen: PostgreSQL and the database uid02205a (made from db/ when new), the build
# into web/bin, fastcgi-mono-server4 and nginx on 127.0.0.1. PORT (8080) and FASTCGI_PORT (9000)
# may be set. scripts/stop.sh stops the host.
set -euo pipefail
cd "$(dirname "$0")/.."
PORT=${PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
scripts/db.sh uid02205a
dotnet build src/Ixlelin.UserPanel.csproj -c Release -o web/bin -nologo -v q
scripts/stop.sh
mkdir -p web/run
nohup fastcgi-mono-server4 /applications=/:"$PWD/web/" /socket=tcp:127.0.0.1:"$FASTCGI_PORT" > web/run/fastcgi.log 2>&1 &
echo $! > web/run/fastcgi.pid
sed "s/@PORT@/$PORT/; s/@FASTCGI_PORT@/$FASTCGI_PORT/" web/nginx.conf > web/run/nginx.conf
nginx -p "$PWD/web/" -c run/nginx.conf
for i in $(seq 60); do curl -fs -o /dev/null "http://127.0.0.1:$PORT/UID02205A.aspx" && break; sleep 1; done
echo "Open http://127.0.0.1:$PORT/UID02205A.aspx?ZZLiveBlock=ADMIN-LIVE-BLOCK (every right)"
echo "  or http://127.0.0.1:$PORT/UID02205A.aspx?ZZLiveBlock=VIEWER-LIVE-BLOCK (ACCESS only)"
