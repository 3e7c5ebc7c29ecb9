#!/usr/bin/env bash
# Builds the program and starts it with the interface device stand-in on the pty that the
# program's config names (DevicePort); under Xvfb when there is no display. Arguments go to the
# stand-in (python3 stubs/nkm-device/nkm_device.py --help lists them), e.g. --init 0.
set -euo pipefail
cd "$(dirname "$0")"
bash stubs/nkm-device/build.sh
dotnet build src/privedex/privedex.csproj -v q -nologo
python3 stubs/nkm-device/nkm_device.py --port /tmp/privedex-nkm-device "$@" &
device=$!
trap 'kill $device 2>/dev/null' EXIT
export LD_PRELOAD="$PWD/stubs/nkm-device/bin/ptyshim.so"
exe=src/privedex/bin/Debug/net48/privedex.exe
if [ -n "${DISPLAY:-}" ]; then mono "$exe"; else xvfb-run -a mono "$exe"; fi
