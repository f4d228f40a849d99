#!/usr/bin/env bash
# Starts the Weltebex server replacement on 127.0.0.1, then DorraNex under Mono. With no display it runs
# inside Xvfb with a system tray (trayer), so the tray icon and its menu are there. Arguments go to DorraNex.
set -uo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build DorraNex.slnx -c Release -nologo -v q || exit 1
mono stubs/WeltebexServer/bin/Release/net48/WeltebexServer.exe < /dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 2
exe=004_DormeRaSyncClient/bin/Release/net48/DorraNex.exe
if [ -z "${DISPLAY:-}" ]; then
  command -v trayer >/dev/null || { apt-get update -q && apt-get install -y -q trayer; }
  xvfb-run -a -s "-screen 0 1280x1024x24" bash -c 'trayer --edge bottom --align right --widthtype request & sleep 1; mono "$0" "$@"' "$exe" "$@"
else
  mono "$exe" "$@"
fi
