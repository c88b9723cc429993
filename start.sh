#!/bin/bash
# Serves src/ at http://127.0.0.1:8080/ until stopped (Ctrl-C): fastcgi-mono-server4 behind nginx.
cd "$(dirname "$0")"
[ -f src/App_Data/SysBase.db ] || sqlite3 src/App_Data/SysBase.db < src/App_Data/schema.sql
fastcgi-mono-server4 /applications=/:src /socket=tcp:127.0.0.1:9000 &
trap "kill $!" EXIT
nginx -p "$PWD" -c nginx.conf -g 'daemon off;'
