#!/usr/bin/env bash
# Builds the program, starts the web-service stand-in on 127.0.0.1:8090 with the data root /tmp/cdi,
# seeds the demo install folders there and runs the main window (argument V2: the older window).
set -u
cd "$(dirname "$0")"
root=/tmp/cdi
dotnet build src/ConfigDeployIIS.csproj -c Release -v q -nologo || exit 1
# The older window's product folder ACM/PRD/PRODUCT_A is the main window's install folder: seed one of them.
if [ "${1:-}" = V2 ]; then parts="ACM/PRD/PRODUCT_A"; else parts="ACM/PRD/TO_INSTALL ACM/QUA ACM/DEV"; fi
for p in $parts; do mkdir -p "$root/$p" && cp -rn "stubs/seed/$p/." "$root/$p/"; done
python3 stubs/server/services.py --port 8090 --root "$root" & server=$!
trap 'kill $server' EXIT
sleep 1
cd src/bin/Release/net48
MONO_IOMAP=all MONO_EVENTLOG_TYPE="local:$root/eventlog" IIS_STANDIN_FILE="$root/applicationHost.xml" mono ConfigDeployIIS.exe "$@"
