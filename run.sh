#!/usr/bin/env bash
# ./run.sh test   builds everything and runs the tests (they start the stand-in POS server and
#                 the virtual scale themselves) under a virtual display.
# ./run.sh start  builds, starts the stand-in POS server and the virtual scale (weight
#                 SCALE_WEIGHT, default 000.550, frame format SCALE_FORMAT, default 0), and runs
#                 the cashier on DISPLAY, or on a virtual display when there is none.
set -eu
cd "$(dirname "$0")"
root=$PWD
# 宋体, the screens' font, taken as a Song typeface: see fonts.conf
export FONTCONFIG_FILE=$root/fonts.conf
gcc -shared -fPIC -o stubs/scale/modemlines.so stubs/scale/modemlines.c -ldl
preload="env LD_PRELOAD=$root/stubs/scale/modemlines.so"
case "${1:-}" in
test)
    dotnet build Ixdetia.sln --nologo -v q
    xvfb-run -a $preload dotnet test Ixdetia.sln --no-build --nologo
    ;;
start)
    dotnet build Ixdetia.sln --nologo -v q
    out=$root/src/bin/Debug/net48
    dotnet stubs/PosServer/bin/Debug/net10.0/PosServer.dll > "$out/pos-server.log" 2>&1 &
    server=$!
    bash stubs/scale/scale.sh "$out" "${SCALE_WEIGHT:-000.550}" "${SCALE_FORMAT:-0}" &
    scale=$!
    trap 'kill $server $scale' EXIT
    cd "$out"
    if [ -n "${DISPLAY:-}" ]; then $preload mono Ixdetia.exe; else xvfb-run -a $preload mono Ixdetia.exe; fi
    ;;
*)
    echo "usage: $0 test|start" >&2
    exit 2
    ;;
esac
