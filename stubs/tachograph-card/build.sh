#!/usr/bin/env bash
# Prepares the tachograph card stand-in: its certificates (openssl) into bin/, and pcscd, whose
# vpcd driver the card connects to, started unless it runs.
set -euo pipefail
cd "$(dirname "$0")"
./make_certs.sh bin
pgrep -x pcscd > /dev/null || pcscd
