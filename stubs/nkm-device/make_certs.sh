#!/usr/bin/env bash
# Part of the NKM device stand-in: makes the module's certificates with openssl into the given
# folder (default bin/): a CA with serial and subject key id 7A28902B, and the module's
# certificate signed by it (authority key id 7A28902B), each as DER, with the module's key (RSA
# 1024, so that its signatures fit a short APDU).
set -euo pipefail
out=${1:-$(dirname "$0")/bin}
mkdir -p "$out"
[ -f "$out/module.der" ] && exit 0
cd "$out"
cat > ext.cnf <<'CNF'
[module]
basicConstraints = CA:false
keyUsage = digitalSignature
subjectKeyIdentifier = hash
authorityKeyIdentifier = keyid:always
CNF
openssl req -x509 -newkey rsa:2048 -nodes -keyout ca.key -subj "/C=RU/O=NKM Test CA/CN=NKM Root" \
    -set_serial 0x7A28902B -days 3650 -addext "subjectKeyIdentifier=7A:28:90:2B" \
    -addext "basicConstraints=critical,CA:true" -addext "keyUsage=keyCertSign,cRLSign" -out ca.pem 2>/dev/null
openssl req -new -newkey rsa:1024 -nodes -keyout module.key -subj "/C=RU/O=NKM/CN=NKM0000000000042" -out module.csr 2>/dev/null
openssl x509 -req -in module.csr -CA ca.pem -CAkey ca.key -set_serial 0x0100 -days 3650 -extfile ext.cnf -extensions module -out module.pem 2>/dev/null
openssl x509 -in ca.pem -outform DER -out ca.der
openssl x509 -in module.pem -outform DER -out module.der
