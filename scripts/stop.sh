#!/bin/bash
# Stops the nginx and fastcgi-mono-server4 that scripts/start.sh started.
cd "$(dirname "$0")/.."
[ -f web/run/nginx.pid ] && kill "$(cat web/run/nginx.pid)" 2>/dev/null
[ -f web/run/fastcgi.pid ] && kill "$(cat web/run/fastcgi.pid)" 2>/dev/null
rm -f web/run/*.pid
exit 0
