#!/bin/bash
# Starts the portal on http://127.0.0.1:8080/: the database stand-in, fastcgi-mono-server4 on
# 127.0.0.1:9000 with the web root time.track.portal, and nginx in front of it.
# "./start.sh stop" stops what it started. PORTAL_PORT, FASTCGI_PORT, PGPORT and SMTP_PORT move it to other ports
# (one instance a checkout); WEB_ROOT serves another copy of the web root (the tests serve their own).
set -e
PORTAL_PORT=${PORTAL_PORT:-8080}
FASTCGI_PORT=${FASTCGI_PORT:-9000}
SMTP_PORT=${SMTP_PORT:-2525}
export PGPORT=${PGPORT:-5433}
cd "$(dirname "$0")"
root=$(pwd)
run=$root/run
mkdir -p "$run"
stop() {
  [ -f "$run/nginx.pid" ] && kill "$(cat "$run/nginx.pid")" 2>/dev/null || true
  [ -f "$run/fastcgi.pid" ] && kill "$(cat "$run/fastcgi.pid")" 2>/dev/null || true
  [ -f "$run/licence.pid" ] && kill "$(cat "$run/licence.pid")" 2>/dev/null || true
  [ -f "$run/smtp.pid" ] && kill "$(cat "$run/smtp.pid")" 2>/dev/null || true
  rm -f "$run/nginx.pid" "$run/fastcgi.pid" "$run/licence.pid" "$run/smtp.pid"
  [ ! -f stubs/SqlServer/start-db.sh ] || bash stubs/SqlServer/start-db.sh stop || true
}
if [ "$1" = stop ]; then stop; exit 0; fi
stop
[ -f time.track.portal/bin/time.track.portal.dll ] || dotnet build time.track.sln
web=${WEB_ROOT:-$root/time.track.portal}
[ -d "$web/node_modules/sweetalert2" ] || (cd "$web" && npm ci --silent)
bash stubs/SqlServer/start-db.sh
nohup python3 stubs/LicenceServer/licence_server.py 8091 > "$run/licence.log" 2>&1 &
echo $! > "$run/licence.pid"
# The mail server stand-in: the messages the portal sends are kept in run/mail.
nohup python3 stubs/Smtp/smtp_server.py $SMTP_PORT "$run/mail" > "$run/smtp.log" 2>&1 &
echo $! > "$run/smtp.pid"
# The database setting, written as FormDatabase writes it (Globals.Encode).
if [ ! -f "$web/AppDatabase.txt" ]; then
  echo "print(time.track.logic.Globals.Encode(\"False|Data Source=127.0.0.1,$PGPORT;Initial Catalog=timetrack;User ID=postgres;Password=|False|$web|PT\", \"$web\"));" \
    | csharp -r:"$web/bin/time.track.logic.dll" > "$web/AppDatabase.txt"
fi
export MONO_IOMAP=all
# The code builds its picture and download folders as "<web root>/\Content/..." (a Windows separator);
# MONO_IOMAP maps that for managed file access only, so this link lets native code (libgdiplus's
# Image.Save of an uploaded logo or photo) reach the same folder.
[ -e "$web/\\Content" ] || ln -s Content "$web/\\Content"
nohup fastcgi-mono-server4 --socket=tcp:127.0.0.1:$FASTCGI_PORT --applications=/:"$web" \
  > "$run/fastcgi.log" 2>&1 &
echo $! > "$run/fastcgi.pid"
mkdir -p "$run/nginx-temp"
cat > "$run/nginx.conf" <<CONF
worker_processes 1;
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $run/nginx-access.log;
  client_body_temp_path $run/nginx-temp;
  fastcgi_temp_path $run/nginx-temp;
  client_max_body_size 50m;
  upstream portal { server 127.0.0.1:$FASTCGI_PORT; keepalive 8; }
  server {
    listen 127.0.0.1:$PORTAL_PORT;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_keep_conn on;
      fastcgi_pass portal;
    }
  }
}
CONF
nginx -c "$run/nginx.conf"
for i in $(seq 1 30); do
  (exec 3<>/dev/tcp/127.0.0.1/$FASTCGI_PORT) 2>/dev/null && break
  sleep 1
done
echo "portal: http://127.0.0.1:$PORTAL_PORT/"
