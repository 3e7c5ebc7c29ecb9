#!/usr/bin/env bash
# Builds the program and starts it; under Xvfb when there is no display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build src/privedex/privedex.csproj -v q -nologo
exe=src/privedex/bin/Debug/net48/privedex.exe
if [ -n "${DISPLAY:-}" ]; then mono "$exe"; else xvfb-run -a mono "$exe"; fi
