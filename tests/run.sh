#!/usr/bin/env bash
# Builds the program, the stand-ins and the tests, starts the web-service stand-in on 127.0.0.1,
# and runs the tests under Mono in an X server (xvfb-run). Last line: "N passed, N failed".
# The counts come from the runner's XML report: Mono 6.8 on aarch64 sometimes aborts while exiting.
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/ConfigDeployIIS.Tests.csproj -c Release -v q -nologo || { echo "0 passed, 1 failed"; exit 1; }
out=tests/bin/Release/net48
rm -f "$out/results.xml"
export MONO_IOMAP=all MONO_EVENTLOG_TYPE="local:$PWD/$out/eventlog"
xvfb-run -a -s "-screen 0 1400x900x24" mono "$out/xunit.console.exe" "$out/ConfigDeployIIS.Tests.dll" \
  -noshadow -appdomains denied -parallel none -xml "$out/results.xml" "$@"
rc=$?
python3 - "$out/results.xml" "$rc" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    a = ET.parse(sys.argv[1]).getroot().find("assembly")
    p, f = int(a.get("passed")), int(a.get("failed")) + int(a.get("errors") or 0)
except Exception:
    p, f = 0, 1
print(f"{p} passed, {f} failed")
sys.exit(1 if f else 0)
PY
