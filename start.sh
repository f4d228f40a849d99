#!/usr/bin/env bash
# Starts the Weltebex server replacement on 127.0.0.1, then DorraNex under Mono. With no display it runs
# itself inside Xvfb with a system tray (trayer), so the tray icon and its menu are there. Arguments go to DorraNex.
# A DorraNex that finds a newer installed version (auto-update) starts that one and exits: the script, with its
# server and display, stays while a DorraNex runs on its display.
set -uo pipefail
cd "$(dirname "$0")"
if [ -z "${DISPLAY:-}" ]; then
  command -v trayer >/dev/null || { apt-get update -q && apt-get install -y -q trayer; }
  exec xvfb-run -a -s "-screen 0 1280x1024x24" env DORRANEX_TRAY=1 "$0" "$@"
fi
export MONO_IOMAP=all
dotnet build DorraNex.slnx -c Release -nologo -v q || exit 1
[ -z "${DORRANEX_TRAY:-}" ] || trayer --edge bottom --align right --widthtype request &
mono stubs/WeltebexServer/bin/Release/net48/WeltebexServer.exe < /dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 2
mono DormeRa.SyncClient/bin/Release/net48/DorraNex.exe "$@"
rc=$?
running() {
  for pid in $(pgrep -f 'DorraNex\.exe'); do
    tr '\0' '\n' < /proc/$pid/environ 2>/dev/null | grep -qx "DISPLAY=$DISPLAY" && return 0
  done
  return 1
}
while running; do sleep 2; done
exit $rc
