#!/usr/bin/env bash
# Runs a command with the stand-ins of stubs/ answering: the hosts line that points the
# servers' names at 127.0.0.1, the stand-in server (gamenet_server.py) on 127.0.0.1:80,
# MONO_IOMAP=all, and a display (a virtual one from xvfb-run when none is set).
# Waits for a program that restarted itself (FenroRia.exe after an update) before it stops the stand-in.
# Usage: bash stubs/serve.sh COMMAND [ARGS...]   (as root: it writes /etc/hosts and binds port 80)
set -u
here=$(cd "$(dirname "$0")" && pwd)
[ -n "${DISPLAY:-}" ] || exec xvfb-run -a -s "-screen 0 1024x768x24" bash "$0" "$@"
grep -q 'updates\.example' /etc/hosts ||
  echo "127.0.0.1 www.gamenet.example game.realmtwo.example game.realmthree.example updates.example" >> /etc/hosts
python3 "$here/gamenet_server.py" & server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 50); do
  python3 -c "import socket; socket.create_connection(('127.0.0.1', 80), 1)" 2>/dev/null && break
  kill -0 $server 2>/dev/null || { echo "the stand-in server did not start (port 80 taken?)" >&2; exit 1; }
  sleep 0.1
done
export MONO_IOMAP=all
"$@"; rc=$?
while pgrep -f '^[^ ]*mono .*FenroRia\.exe' >/dev/null; do sleep 1; done
exit $rc
