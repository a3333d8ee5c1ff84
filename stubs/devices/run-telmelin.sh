#!/usr/bin/env bash
# Starts TELMELIN (012, built by `dotnet build WeltaZo.sln`) under xvfb-run with the stand-ins of
# this folder: a serial scale ($RUN/ttyScale, 12.34 lb), a serial dimensioner ($RUN/ttyDims,
# 16 x 12 x 5 in, 3.5 lb), a QubeVu web service (127.0.0.1:8099, 40 x 30 x 12.5 cm, 2.5 kg) and
# the order host (https://localhost:31489/DSHost/, TELMELIN's default RelayRemoteHost and
# RelayRemotePort). RUN is $TELMELIN_RUN or /tmp/telmelin. Ends them all when TELMELIN ends.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
run="${TELMELIN_RUN:-/tmp/telmelin}"
mkdir -p "$run"

gcc -shared -fPIC -o "$run/libptyserial.so" "$here/ptyserial.c" -ldl
[ -f "$run/orderhost.pem" ] || openssl req -x509 -newkey rsa:2048 -nodes -days 365 -subj /CN=localhost \
    -keyout "$run/orderhost.key" -out "$run/orderhost.pem" 2>/dev/null

trap 'kill $(jobs -p) 2>/dev/null || true' EXIT INT TERM
python3 "$here/serialdevice.py" scale "$run/ttyScale" --weight 12.34 &
python3 "$here/serialdevice.py" dimensioner "$run/ttyDims" --dims 16,12,5 --weight 3.5 &
python3 "$here/qubevu.py" 8099 --dims 40,30,12.5 --weight 2.5 &
python3 "$here/orderhost.py" 31489 "$run/orderhost.pem" "$run/orderhost.key" &

cd "$here/../../012_TELMELIN/bin/Debug"
LD_PRELOAD="$run/libptyserial.so" xvfb-run -a mono TELMELIN.exe
