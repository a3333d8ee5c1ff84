#!/usr/bin/env bash
# Stops what start.sh started: Apache and its mod-mono-server4, then MariaDB (not with --apache-only).
set -uo pipefail
cd "$(dirname "$0")"
SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
PORT=${WELTAZO_WS_PORT:-8017}
RUN=${WELTAZO_WS_RUN:-/tmp/weltazo-webservices}

if [ -f "$RUN/httpd.pid" ]; then
    PID=$(cat "$RUN/httpd.pid")
    $SUDO env WELTAZO_WS_PORT="$PORT" WELTAZO_WS_RUN="$RUN" /usr/sbin/apache2 -f "$PWD/apache.conf" -k stop
    # Apache ends its children before it exits itself.
    while $SUDO kill -0 "$PID" 2>/dev/null; do sleep 1; done
fi
# mod_mono leaves the mod-mono-server4 that it started (--nonstop) running: the one on this folder's socket is ended.
for P in $(pgrep -f -- "--filename $RUN/mod_mono_server" || true); do
    $SUDO kill "$P"
    while $SUDO kill -0 "$P" 2>/dev/null; do sleep 1; done
done
if [ "${1:-}" != --apache-only ]; then
    $SUDO mariadb-admin shutdown 2>/dev/null
fi
exit 0
