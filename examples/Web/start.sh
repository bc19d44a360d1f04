#!/usr/bin/env bash
# Serves this folder on http://127.0.0.1:${PORT:-8080}/ with nginx and fastcgi-mono-server4 (Debian packages
# nginx and mono-fastcgi-server4; xsp4 does not start under Mono 6.8). Builds MidaDex, copies MidaDex.dll and
# zxing.dll into bin/, then waits for Ctrl+C, or runs the command given as arguments, and stops both servers.
set -euo pipefail
web=$(cd "$(dirname "$0")" && pwd)
port=${PORT:-8080}
fcgi=$((port + 1))    # fastcgi-mono-server4 listens here
dotnet build "$web/../../MidaDex.csproj" -nologo -v q >/dev/null
mkdir -p "$web/bin" "$web/MidaDex"    # MidaDex/ is where the control writes its images
cp "$web/../../bin/Debug/net48/MidaDex.dll" "$web/../../bin/Debug/net48/zxing.dll" "$web/bin/"

run=$(mktemp -d)
# nginx's workers run as this user: Mono writes the images readable by their owner only.
[ "$(id -u)" = 0 ] && user="user root;" || user=""
cat > "$run/nginx.conf" <<CONF
$user
worker_processes 1;
pid $run/nginx.pid;
error_log $run/error.log;
events { worker_connections 64; }
http {
    include /etc/nginx/mime.types;
    access_log $run/access.log;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    proxy_temp_path $run/proxy;
    uwsgi_temp_path $run/uwsgi;
    scgi_temp_path $run/scgi;
    server {
        listen 127.0.0.1:$port;
        root $web;
        index Default.aspx;
        location /MidaDex/ { }
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_index Default.aspx;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:$fcgi;
        }
    }
}
CONF

fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:$fcgi >"$run/mono.log" 2>&1 &
mono_pid=$!
nginx -e "$run/error.log" -c "$run/nginx.conf" -g 'daemon off;' &
nginx_pid=$!
trap 'kill $nginx_pid $mono_pid 2>/dev/null; wait 2>/dev/null; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
until (exec 3<>/dev/tcp/127.0.0.1/$fcgi) 2>/dev/null; do
    kill -0 $mono_pid 2>/dev/null || { cat "$run/mono.log"; exit 1; }
    sleep 0.2
done
echo "Serving http://127.0.0.1:$port/"
if [ $# -gt 0 ]; then "$@"; else wait; fi
