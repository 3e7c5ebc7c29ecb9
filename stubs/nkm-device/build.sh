#!/usr/bin/env bash
# Builds the NKM device stand-in's parts: the LD_PRELOAD shim for Mono's SerialPort on a
# pseudo-terminal (gcc) and the module's certificates (openssl), into bin/.
set -euo pipefail
cd "$(dirname "$0")"
mkdir -p bin
[ bin/ptyshim.so -nt ptyshim.c ] || gcc -shared -fPIC -O2 -o bin/ptyshim.so ptyshim.c -ldl
./make_certs.sh bin
