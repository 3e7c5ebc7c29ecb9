#!/usr/bin/env bash
# Builds the program and starts it with the stand-ins: the interface device on the pty that the
# program's config names (DevicePort), and a tachograph card in pcscd's vpcd reader; under Xvfb
# when there is no display. Arguments before "--" go to the device stand-in, after it to the card
# stand-in (each script's --help lists them), e.g.: bash start.sh --init 0 -- --type 2
set -euo pipefail
cd "$(dirname "$0")"
device_args=() card_args=()
while [ $# -gt 0 ] && [ "$1" != "--" ]; do device_args+=("$1"); shift; done
[ $# -gt 0 ] && shift && card_args=("$@")
bash stubs/nkm-device/build.sh
bash stubs/tachograph-card/build.sh
dotnet build src/privedex/privedex.csproj -v q -nologo
python3 stubs/nkm-device/nkm_device.py --port /tmp/privedex-nkm-device "${device_args[@]}" &
device=$!
python3 stubs/tachograph-card/tachograph_card.py "${card_args[@]}" &
card=$!
trap 'kill $device $card 2>/dev/null' EXIT
export LD_PRELOAD="$PWD/stubs/nkm-device/bin/ptyshim.so"
exe=src/privedex/bin/Debug/net48/privedex.exe
if [ -n "${DISPLAY:-}" ]; then mono "$exe"; else xvfb-run -a mono "$exe"; fi
