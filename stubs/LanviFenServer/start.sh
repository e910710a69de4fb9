#!/usr/bin/env bash
# Starts the LanviFen services stand-in (built beforehand by the README's build command) in the
# background under Mono, waits until 127.0.0.1:9443 answers and writes its pid file.
# Pid file: ${TMPDIR:-/tmp}/lanvifenserver.pid, log: ${TMPDIR:-/tmp}/lanvifenserver.log.
# Stop it with: kill "$(cat "${TMPDIR:-/tmp}/lanvifenserver.pid")"
set -euo pipefail
DIR="$(cd "$(dirname "$0")" && pwd)"
EXE="$DIR/bin/Debug/LanviFenServer.exe"
PORT=9443
PIDFILE="${TMPDIR:-/tmp}/lanvifenserver.pid"
LOG="${TMPDIR:-/tmp}/lanvifenserver.log"

answers() { (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; }

if answers; then
	echo "LanviFenServer already answers on port $PORT"
	exit 0
fi
if [ ! -f "$EXE" ]; then
	echo "$EXE is not built" >&2
	exit 1
fi
nohup mono "$EXE" "$PORT" >"$LOG" 2>&1 </dev/null &
echo $! > "$PIDFILE"
for _ in $(seq 1 120); do
	if answers; then
		echo "LanviFenServer started (pid $(cat "$PIDFILE")) on https://127.0.0.1:$PORT"
		exit 0
	fi
	if ! kill -0 "$(cat "$PIDFILE")" 2>/dev/null; then
		break
	fi
	sleep 0.5
done
echo "LanviFenServer did not start:" >&2
cat "$LOG" >&2
exit 1
