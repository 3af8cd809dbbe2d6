#!/usr/bin/env bash
# Starts everything the shop needs on 127.0.0.1: PostgreSQL, the SQL Server stand-in, the mail sink, the
# PayPal stand-in, fastcgi-mono-server4 (ASP.NET on Mono) and nginx. The site is then at http://127.0.0.1:$SITE_PORT/.
# The ports are settings; the shop's own side of them is in its config (conf/config.xml, web.config).
set -euo pipefail
cd "$(dirname "$0")"
TOP=$PWD
SITE_PORT=${SITE_PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
SQLSERVER_PORT=${SQLSERVER_PORT:-14330}
PG_PORT=${PG_PORT:-5432}
SMTP_PORT=${SMTP_PORT:-25}
PAYPAL_PORT=${PAYPAL_PORT:-8090}
DB=${DB:-magicshopper}
WEBROOT=$TOP/002_MagicShopper/src/MagicShopper
RUN=$TOP/.run
mkdir -p "$RUN"
export LANG=C.UTF-8 MONO_IOMAP=all

stop() {
  [ -f "$RUN/$1.pid" ] || return 0
  local pid; pid=$(cat "$RUN/$1.pid"); rm -f "$RUN/$1.pid"
  kill "$pid" 2>/dev/null || return 0
  while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
}
wait_port() { for _ in $(seq 1 120); do (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0; sleep 0.5; done; echo "port $1 did not open" >&2; return 1; }

dotnet build "$TOP/MagicShopper.slnx" -nologo -v q

# PostgreSQL (Debian's cluster), with the shop's empty databases as a SQL Server administrator would create
# them: $DB for the site, ${DB}_test for the tests that run without it. With --fresh the site starts as a new
# install: an empty database, no licence file or menu positions, and the shipped config pointed at this start's
# ports and database.
pg_ctlcluster 15 main start 2>/dev/null || true
wait_port "$PG_PORT"
psql_admin() { su postgres -c "psql -v ON_ERROR_STOP=1 -p $PG_PORT -tAc \"$1\" ${2:-}"; }
[ "$(psql_admin "select 1 from pg_roles where rolname='shop'")" = 1 ] || psql_admin "create role shop login password 'shop'"
if [ "${1:-}" = --fresh ]; then
  psql_admin "drop database if exists $DB with (force)"
  rm -f "$WEBROOT/conf/license.txt" "$WEBROOT/menu/menupos.txt"
  git -C "$TOP" checkout -- "$WEBROOT/conf/config.xml" "$WEBROOT/menu/storeMenu.xml" 2>/dev/null || true
  sed -i -e "s|<dbStr>[^<]*</dbStr>|<dbStr>Data Source=127.0.0.1,$SQLSERVER_PORT;database=$DB;uid=shop;pwd=shop</dbStr>|" \
    -e "s|<domainUrl>[^<]*</domainUrl>|<domainUrl>http://127.0.0.1:$SITE_PORT</domainUrl>|" "$WEBROOT/conf/config.xml"
  sed -i "s|\"PayPalUrl\" value=\"[^\"]*\"|\"PayPalUrl\" value=\"http://127.0.0.1:$PAYPAL_PORT/cgi-bin/webscr\"|" "$WEBROOT/web.config"
fi
for db in "$DB" "${DB}_test"; do
  [ "$(psql_admin "select 1 from pg_database where datname='$db'")" = 1 ] || psql_admin "create database $db owner shop"
  psql_admin "create extension if not exists citext" "$db" >/dev/null
done

# The SQL Server stand-in.
stop sqlserver
dotnet "$TOP/stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll" --port "$SQLSERVER_PORT" --pg-port "$PG_PORT" > "$RUN/sqlserver.log" 2>&1 &
echo $! > "$RUN/sqlserver.pid"
wait_port "$SQLSERVER_PORT"

# The mail sink: prints every mail it receives into .run/mail.log.
stop mail
if ! (exec 3<>"/dev/tcp/127.0.0.1/$SMTP_PORT") 2>/dev/null; then
  /usr/bin/python3 -m aiosmtpd -n -l "127.0.0.1:$SMTP_PORT" > "$RUN/mail.log" 2>&1 &
  echo $! > "$RUN/mail.pid"
  wait_port "$SMTP_PORT"
fi

# The PayPal stand-in, at the address web.config's PayPalUrl names.
stop paypal
/usr/bin/python3 "$TOP/stubs/PayPal/paypal.py" --port "$PAYPAL_PORT" > "$RUN/paypal.log" 2>&1 &
echo $! > "$RUN/paypal.pid"
wait_port "$PAYPAL_PORT"

# ASP.NET on Mono behind nginx.
stop fastcgi
fastcgi-mono-server4 "/applications=/:$WEBROOT" "/socket=tcp:127.0.0.1:$FASTCGI_PORT" /printlog=True > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"
wait_port "$FASTCGI_PORT"
cat > "$RUN/nginx.conf" <<CONF
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
  include /etc/nginx/mime.types;
  access_log $RUN/nginx-access.log;
  client_body_temp_path $RUN/nginx-body;
  fastcgi_temp_path $RUN/nginx-fastcgi;
  client_max_body_size 20m;
  server {
    listen 127.0.0.1:$SITE_PORT;
    root $WEBROOT;
    index hotsellerdefault.aspx;
    location / {
      fastcgi_pass 127.0.0.1:$FASTCGI_PORT;
      fastcgi_index hotsellerdefault.aspx;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
CONF
if [ -f "$RUN/nginx.pid" ]; then
  pid=$(cat "$RUN/nginx.pid"); nginx -c "$RUN/nginx.conf" -s stop 2>/dev/null || true
  while kill -0 "$pid" 2>/dev/null; do sleep 0.2; done
fi
nginx -c "$RUN/nginx.conf"
wait_port "$SITE_PORT"
echo "MagicShopper: http://127.0.0.1:$SITE_PORT/ (admin: http://127.0.0.1:$SITE_PORT/admin/setup1.aspx)"
