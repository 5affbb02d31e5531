#!/bin/bash
# Builds everything, starts the services the tests use and runs every test; ends with a plain
# "N passed, N failed" line and fails when any test fails.
set -e
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
cd "$ROOT"
dotnet build GARNETEC.sln -nologo -v q
bash .ci/services.sh

RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
set +e
(cd tests/bin/Debug/net48 && DISPLAY=:99 MONO_IOMAP=all mono "$RUNNER" tests.dll -noshadow) | tee /tmp/garnetec-tests.log
rc=${PIPESTATUS[0]}
set -e

summary=$(grep -o 'Total: [0-9]*, Errors: [0-9]*, Failed: [0-9]*, Skipped: [0-9]*' /tmp/garnetec-tests.log | tail -1)
read total errors failed skipped <<< "$(echo "$summary" | tr -dc '0-9 ' | tr -s ' ')"
echo "$((total - errors - failed - skipped)) passed, $((failed + errors)) failed"
[ -n "$summary" ] && [ "$rc" -eq 0 ] && [ "$((failed + errors))" -eq 0 ]
