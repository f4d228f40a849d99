#!/usr/bin/env bash
# Builds every module and runs the tests under Mono and Xvfb; installs the Debian packages it needs when missing.
set -euo pipefail
cd "$(dirname "$0")"
need=()
for p in mono-complete xvfb xauth unixodbc libsqliteodbc sqlite3; do
  dpkg -s "$p" >/dev/null 2>&1 || need+=("$p")
done
if [ ${#need[@]} -gt 0 ]; then
  apt-get update -q && DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${need[@]}"
fi
# MYOB stand-in: the SQLite ODBC driver under the AccountRight driver name, and the company file built from its script.
odbcinst -q -d -n MYOAU1001 >/dev/null 2>&1 || odbcinst -i -d -f stubs/Myob/odbcinst.ini
mkdir -p stubs/Myob/bin && rm -f stubs/Myob/bin/Company.myo && sqlite3 stubs/Myob/bin/Company.myo < stubs/Myob/company.sql
export MONO_IOMAP=all
dotnet build DorraNex.slnx -c Release -nologo -v q
log=$(mktemp)
xvfb-run -a dotnet test tests/DorraNex.Tests.csproj -c Release --no-build -nologo | tee "$log" && rc=0 || rc=$?
sed -nE 's/.*Failed: +([0-9]+), Passed: +([0-9]+), Skipped: +([0-9]+).*/\2 passed, \1 failed, \3 skipped/p' "$log" | tail -1
exit $rc
