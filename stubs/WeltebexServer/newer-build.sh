#!/usr/bin/env bash
# Part of the Weltebex server stand-in: puts a newer DorraNex build into a server data folder, so that a client's
# version check finds it (Home/Version reads data/version.txt) and downloads it (Home/Download packs data/RawFiles).
#   stubs/WeltebexServer/newer-build.sh DATA_FOLDER [VERSION]      (VERSION: four parts, default 1.0.1.0)
# Run the server on that folder (mono WeltebexServer.exe DATA_FOLDER); the regular build stays 1.0.0.0.
set -euo pipefail
data=$(realpath "$1"); version=${2:-1.0.1.0}
cd "$(dirname "$0")/../.."
out=$(mktemp -d)
# Its own intermediate folders (obj/newer), so the regular build's are left as they are.
dotnet build DormeRa.SyncClient/DorraNex.csproj -c Release -nologo -v q -p:Version="$version" \
  -p:BaseIntermediateOutputPath=obj/newer/ -o "$out"
rm -rf "$data/RawFiles" && mkdir -p "$data/RawFiles"
find "$out" -maxdepth 1 -type f ! -name '*.pdb' -exec cp {} "$data/RawFiles/" \;
echo "$version" > "$data/version.txt"
rm -rf "$out"
echo "$data: version $version, $(ls "$data/RawFiles" | wc -l) files"
