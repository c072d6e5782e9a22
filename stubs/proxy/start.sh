#!/usr/bin/env bash
# Stands in for IIS: serves the proxy pages (SwivelProxy/web, built with
# `dotnet build Security.slnx`) with fastcgi-mono-server4 behind nginx, both on loopback, in the
# foreground until stopped.
# Usage: stubs/proxy/start.sh [PORT [FASTCGI_PORT]]   (defaults 8090 and 9090)
set -euo pipefail
here=$(cd "$(dirname "$0")" && pwd)
web=$(cd "$here/../../SwivelProxy/web" && pwd)
port=${1:-8090}
fastcgi_port=${2:-9090}
tmp=$(mktemp -d)
sed -e "s#@PORT@#$port#; s#@FASTCGI_PORT@#$fastcgi_port#; s#@WEB@#$web#; s#@TMP@#$tmp#g" "$here/nginx.conf" > "$tmp/nginx.conf"
export MONO_IOMAP=all
fastcgi-mono-server4 /applications=/:"$web" /socket=tcp:127.0.0.1:"$fastcgi_port" &
fastcgi=$!
nginx -c "$tmp/nginx.conf" &
nginx=$!
trap 'kill $fastcgi $nginx 2>/dev/null; rm -rf "$tmp"' EXIT INT TERM
echo "Proxy pages on http://127.0.0.1:$port"
wait
