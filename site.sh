#!/usr/bin/env bash
# Sets up a bare Debian machine for the site (as root), then:
#   bash site.sh test    starts MariaDB and the site, runs every test, stops what it started
#   bash site.sh serve   starts MariaDB and the site on http://127.0.0.1:8080 until stopped (Ctrl-C)
set -eu
cd "$(dirname "$0")"
root=$PWD run=$PWD/.run pids=()
mkdir -p "$run"
stop() { for p in "${pids[@]}"; do kill "$p" 2>/dev/null; done; wait; }
trap stop EXIT

pkgs="curl mono-devel mono-fastcgi-server4 nginx-light libmono-microsoft-web-infrastructure1.0-cil mariadb-server"
dpkg -s $pkgs >/dev/null 2>&1 || { apt-get update -qq && DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $pkgs; }

if ! mariadb -e 'select 1' >/dev/null 2>&1; then
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld
  mysqld --user=mysql >"$run/mysqld.log" 2>&1 & pids+=($!)
  for i in $(seq 60); do mariadb -e 'select 1' >/dev/null 2>&1 && break; sleep 1; done
fi
mariadb < Pkham.Data/schema.sql

dotnet build -c Release Pkham.Controllers

fastcgi-mono-server4 /applications=/:"$root/Pkham.Controllers" /socket=tcp:127.0.0.1:9000 >"$run/fastcgi.log" 2>&1 & pids+=($!)
cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx.log;
events {}
http {
  access_log off;
  charset utf-8;
  server {
    listen 127.0.0.1:8080;
    root $root/Pkham.Controllers;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
CONF
nginx -c "$run/nginx.conf" -g 'daemon off;' & pids+=($!)
for i in $(seq 120); do curl -sf -o /dev/null http://127.0.0.1:8080/ && break; sleep 1; done
echo "site: http://127.0.0.1:8080/ (user admin, password admin)"

if [ "${1:-}" = serve ]; then wait; else dotnet test Pkham.Tests; fi
