#!/usr/bin/env bash
# Stand-in for the electronic scale (a device). Usage: scale.sh DIR [WEIGHT] [FORMAT]
# Links one end of a socat pty pair as DIR/COM2 (the port that SystemSetting_TTL 1 selects; under
# Mono the port name is a file in the program's working directory DIR) and writes a frame with
# WEIGHT (7 characters, default 000.550) to the other end every 200 ms, in FORMAT 0
# ("ST,GS,+000.550kg\r\n", as SystemSetting_Type 0 reads) or 1 ("\x01\x02S", two spaces, the
# weight, "  kg\r\n", as type 1 reads). Also builds modemlines.so beside it, which the program
# needs preloaded to open the pty. Runs until it is stopped.
set -eu
here=$(cd "$(dirname "$0")" && pwd)
dir=$1 weight=${2:-000.550} format=${3:-0}
[ "$here/modemlines.so" -nt "$here/modemlines.c" ] || gcc -shared -fPIC -o "$here/modemlines.so" "$here/modemlines.c" -ldl
end=$(mktemp -u /tmp/scale.XXXXXX)
socat pty,raw,echo=0,link="$dir/COM2" pty,raw,echo=0,link="$end" &
socat=$!
trap 'kill $socat 2>/dev/null; rm -f "$dir/COM2"' EXIT
trap 'exit 0' TERM INT
while [ ! -e "$end" ]; do sleep 0.05; done
while true; do
    if [ "$format" = 1 ]; then
        printf '\001\002S  %s  kg\r\n' "$weight"
    else
        printf 'ST,GS,+%skg\r\n' "$weight"
    fi
    sleep 0.2
done > "$end"
