#!/usr/bin/env bash
# Starts the web services: MariaDB with the schema (database/start.sh), then Apache with mod_mono serving
# the site on http://127.0.0.1:8017/WeltaZo.WebServices/ (apache.conf). The site is this folder's site/
# with the build output (bin/Debug) as its bin, copied into the runtime folder, where www-data may write
# (Support.aspx saves web.config, the data cache reset writes bin/reset.dep and Log/).
# Runs as root or through sudo. WELTAZO_WS_PORT, WELTAZO_WS_RUN (runtime folder), WELTAZO_WS_SITE and
# WELTAZO_WS_BIN change the port and the folders.
set -euo pipefail
cd "$(dirname "$0")"
SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
PORT=${WELTAZO_WS_PORT:-8017}
RUN=${WELTAZO_WS_RUN:-/tmp/weltazo-webservices}
SITE=${WELTAZO_WS_SITE:-$PWD/site}
BIN=${WELTAZO_WS_BIN:-$PWD/bin/Debug}
APACHE="$SUDO env WELTAZO_WS_PORT=$PORT WELTAZO_WS_RUN=$RUN /usr/sbin/apache2 -f $PWD/apache.conf"

if [ ! -f "$BIN/WeltaZo.WebServices.dll" ]; then
    echo "No $BIN/WeltaZo.WebServices.dll: build 017_WebServices first" >&2
    exit 1
fi

# MariaDB on 127.0.0.1 with the WeltaZo database made afresh from database/schema.
bash ../database/start.sh

# An instance started before is stopped first, so the site is copied afresh.
if [ -f "$RUN/httpd.pid" ]; then
    bash stop.sh --apache-only
fi
$SUDO rm -rf "$RUN/site"
$SUDO mkdir -p "$RUN/site/bin" "$RUN/htdocs" "$RUN/home"
$SUDO cp -R "$SITE/." "$RUN/site/"
$SUDO cp -R "$BIN/." "$RUN/site/bin/"
$SUDO chown -R www-data:www-data "$RUN"
$APACHE -k start

# The first request starts mod-mono-server4 and compiles the application.
URL="http://127.0.0.1:$PORT/WeltaZo.WebServices/Shipping/ShippingService.asmx?WSDL"
for _ in $(seq 120); do
    CODE=$(curl -s -o /dev/null -w '%{http_code}' "$URL" || true)
    case $CODE in
        200) echo "The web services are up on http://127.0.0.1:$PORT/WeltaZo.WebServices/"; exit 0 ;;
        000|502|503) sleep 1 ;;
        *) echo "$URL answered $CODE: see the page for the error" >&2; exit 1 ;;
    esac
done
echo "No answer from $URL; see $RUN/error.log" >&2
exit 1
