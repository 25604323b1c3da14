#!/bin/bash
# Builds everything, starts MariaDB with fresh databases and both sites, runs the tests, and stops what it started.
ROOT="$(cd "$(dirname "$0")" && pwd)"
"$ROOT/host/db.sh" start && "$ROOT/host/db.sh" reset && "$ROOT/start.sh" || { "$ROOT/start.sh" stop; exit 1; }
dotnet test "$ROOT/tests/ShopTests.csproj" --logger "console;verbosity=normal" | tee "$ROOT/.data/test.log"
rc=${PIPESTATUS[0]}
passed=$(grep -oP '^\s+Passed: \K\d+' "$ROOT/.data/test.log" | tail -1)
failed=$(grep -oP '^\s+Failed: \K\d+' "$ROOT/.data/test.log" | tail -1)
echo "${passed:-0} passed, ${failed:-0} failed"
"$ROOT/start.sh" stop
exit $rc
