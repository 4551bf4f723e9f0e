#!/usr/bin/env bash
# Builds everything and runs all tests: starts MariaDB when it is not running and loads the schema,
# then runs the test projects under Mono (windows need a display: xvfb-run where there is none).
set -e
cd "$(dirname "$0")/.."
bash tools/db.sh
dotnet build LorriRio.slnx
export MONO_IOMAP=all
if [ -z "$DISPLAY" ]; then run="xvfb-run -a"; else run=""; fi
# one test project at a time: they share the one MySQL database
$run dotnet test LorriRio.slnx --no-build -m:1
