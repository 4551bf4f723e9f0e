#!/usr/bin/env bash
# Starts the program: builds it when needed, starts MariaDB when it is down, and runs
# LorriRio.exe under Mono from the program's folder (under xvfb-run where there is no display).
set -e
cd "$(dirname "$0")/.."
bash tools/db.sh
[ -f LorriRio/bin/Debug/net48/LorriRio.exe ] || dotnet build LorriRio.slnx
cd LorriRio/bin/Debug/net48
export MONO_IOMAP=all
if [ -z "$DISPLAY" ]; then exec xvfb-run -a mono LorriRio.exe; else exec mono LorriRio.exe; fi
