#!/bin/bash
# Builds the web service and serves it on 127.0.0.1:PORT (8080 unless given) through nginx and
# fastcgi-mono-server4, in the foreground; Ctrl-C stops both.
set -e
cd "$(dirname "$0")"
PORT=${1:-8080}
if ! command -v fastcgi-mono-server4 >/dev/null || ! command -v nginx >/dev/null; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-runtime libmono-system-web4.0-cil \
        libmono-system-web-services4.0-cil libmono-system-configuration-install4.0-cil mono-fastcgi-server4 nginx
fi
dotnet build src/Acomba_wrapper/Acomba_wrapper.csproj
RUN=$(mktemp -d)
chmod 755 "$RUN"
sed -e "s|@PORT@|$PORT|g" -e "s|@RUN@|$RUN|g" host/nginx.conf > "$RUN/nginx.conf"
cd src/Acomba_wrapper
# Lets Mono open the Windows-style paths that the installer writes into Web.config.
export MONO_IOMAP=all
(umask 000; exec fastcgi-mono-server4 /applications=/:"$PWD" /socket=unix /filename="$RUN/fastcgi.sock") &
FASTCGI=$!
nginx -p "$RUN" -c "$RUN/nginx.conf" -g 'daemon off;' &
NGINX=$!
trap 'kill $FASTCGI $NGINX 2>/dev/null; wait; rm -rf "$RUN"' EXIT
echo "AcombaWebService: http://127.0.0.1:$PORT/AcombaWebService.asmx (WSDL: ?WSDL)"
wait -n
