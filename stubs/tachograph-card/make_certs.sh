#!/usr/bin/env bash
# Part of the tachograph card stand-in: makes the card's certificates with openssl into the given
# folder (default bin/): the CA certificate of EF C208 (ca.der) and the card certificate of EF C200
# signed by it (card.der); in rogue/, the same CA certificate with a card certificate signed by
# another key under the same CA name, for a broken chain.
set -euo pipefail
out=${1:-$(dirname "$0")/bin}
mkdir -p "$out/rogue"
[ -f "$out/rogue/card.der" ] && exit 0
cd "$out"
subject="/C=RU/O=Tachograph Test CA/CN=Card CA"
for ca in ca rogue/ca; do
    openssl req -x509 -newkey rsa:1024 -nodes -keyout $ca.key -subj "$subject" -days 3650 \
        -addext "basicConstraints=critical,CA:true" -out $ca.pem 2>/dev/null
done
openssl req -new -newkey rsa:1024 -nodes -keyout card.key -subj "/C=RU/O=Tachograph/CN=RUD0000012345000" -out card.csr 2>/dev/null
openssl x509 -req -in card.csr -CA ca.pem -CAkey ca.key -set_serial 0x0200 -days 3650 -out card.pem 2>/dev/null
openssl x509 -req -in card.csr -CA rogue/ca.pem -CAkey rogue/ca.key -set_serial 0x0200 -days 3650 -out rogue/card.pem 2>/dev/null
openssl x509 -in ca.pem -outform DER -out ca.der
openssl x509 -in card.pem -outform DER -out card.der
cp ca.der rogue/ca.der
openssl x509 -in rogue/card.pem -outform DER -out rogue/card.der
