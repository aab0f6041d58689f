#!/bin/sh
# Builds the page, starts MariaDB, Mono's FastCGI server and nginx, and leaves them running.
set -e
cd "$(dirname "$0")"
mkdir -p log
dotnet build src
if ! mysqladmin ping >/dev/null 2>&1; then
    mysqld_safe >log/mariadb.log 2>&1 </dev/null &
    until mysqladmin ping >/dev/null 2>&1; do sleep 1; done
fi
mysql -e "CREATE DATABASE IF NOT EXISTS pos; CREATE USER IF NOT EXISTS 'pos'@'localhost' IDENTIFIED BY 'pos'; GRANT ALL ON pos.* TO 'pos'@'localhost';"
mysql pos <db/schema.sql
if ! pgrep -f fastcgi-mono-server4 >/dev/null; then
    setsid fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 >log/fastcgi.log 2>&1 </dev/null &
fi
if [ ! -s log/nginx.pid ] || ! kill -0 "$(cat log/nginx.pid)" 2>/dev/null; then
    nginx -p "$PWD/" -c nginx.conf
fi
curl -sf --retry 60 --retry-connrefused --retry-delay 1 -o /dev/null "http://127.0.0.1:8080/Computer/MaterialSetBranch.aspx?KeyID=1"
echo "http://127.0.0.1:8080/Computer/MaterialSetBranch.aspx?KeyID=1"
