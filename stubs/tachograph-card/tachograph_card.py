#!/usr/bin/env python3
"""Stand-in for a tachograph card, on the virtual reader of vsmartcard-vpcd (pcscd's vpcd driver).

It connects to vpcd (default 127.0.0.1:35963) and answers its messages: a 2-byte big-endian
length, then a payload; a one-byte payload is a control (0 off, 1 on, 2 reset, 4 asks for the
ATR), a longer one an APDU, answered with data and SW. The card holds the tachograph application
(FF 54 41 43 48 4F) with EF 0501, 0520 (readable after VERIFY), 0504, C200, C201 and C208; its
type, dates, PIN and certificates come from the command line and make_certs.sh.
"""
import argparse
import datetime
import hashlib
import os
import socket
import struct
import sys
import time

AID = bytes.fromhex("FF544143484F")
OK, END_OF_FILE, WRONG_LENGTH = b"\x90\x00", b"\x62\x82", b"\x6B\x00"
SECURITY, BLOCKED, NOT_FOUND, BAD_INS = b"\x69\x82", b"\x69\x83", b"\x6A\x82", b"\x6D\x00"


def text(value, size):
    """A Name field: code page 1 (ISO 8859-1), then the text padded with spaces."""
    return b"\x01" + value.encode("latin-1")[:size - 1].ljust(size - 1)


def time_real(date):
    return struct.pack(">I", int((date - datetime.datetime(1970, 1, 1)).total_seconds()))


class Card:
    def __init__(self, args):
        self.args = args
        self.tries = 3
        self.verified = False
        self.selected_df = False
        self.ef = None
        self.files = self.make_files()

    def make_files(self):
        a = self.args
        valid_from = datetime.datetime.strptime(a.valid_from, "%Y-%m-%d")
        valid_to = datetime.datetime.strptime(a.valid_to, "%Y-%m-%d")
        identification = (bytes([a.nation]) + a.number.encode("ascii")[:16].ljust(16)
                          + text("Test issuing authority", 36) + time_real(valid_from)
                          + time_real(valid_from) + time_real(valid_to))
        surname, first = text(a.surname, 36), text(a.first_names, 36)
        holder = {
            1: surname + first + bytes.fromhex("19800101") + b"ru",
            2: text("Test workshop", 36) + text("Test address", 36) + surname + first + b"ru",
            3: text("Test control body", 36) + text("Test address", 36) + surname + first + b"ru",
            4: text("Test company", 36) + text("Test address", 36) + b"ru",
        }[a.type]
        with open(os.path.join(a.certs, "card.der"), "rb") as file:
            card_certificate = file.read()
        with open(os.path.join(a.certs, "ca.der"), "rb") as file:
            ca_certificate = file.read()
        activity = {1: 13780, 2: 496}.get(a.type, 0)
        files = {
            0x0501: bytes([a.type, 0x01, 0x00]),
            0x0520: identification + holder,
            0xC200: card_certificate,
            0xC201: hashlib.sha256(card_certificate).digest()[:16],
            0xC208: ca_certificate,
        }
        if activity:
            files[0x0504] = bytes(i & 0xFF for i in range(activity))
        return files

    def atr(self):
        # No TD1: T=0. Historical bytes: country, issuer, year, then the serial number.
        historical = b"RUTC" + self.args.year.encode("ascii") + bytes.fromhex(self.args.atr_serial)
        return bytes([0x3B, len(historical)]) + historical

    def reset(self):
        self.verified = False
        self.selected_df = False
        self.ef = None

    def apdu(self, apdu):
        cla, ins, p1, p2 = apdu[:4]
        body = apdu[4:]
        data, le = b"", None
        if len(body) == 1:
            le = body[0] or 256
        elif len(body) == 3 and body[0] == 0:
            # Extended Le: a zero byte, then two bytes.
            le = (body[1] << 8 | body[2]) or 65536
        elif len(body) > 1:
            data = body[1:1 + body[0]]
            if len(body) > 1 + body[0]:
                le = body[1 + body[0]] or 256
        if ins == 0xA4:
            return self.select(p1, data)
        if ins == 0xB0:
            return self.read(p1 << 8 | p2, le or 256)
        if ins == 0x20:
            return self.verify(data)
        if ins == 0x84:
            return os.urandom(le or 8) + OK
        if ins in (0x22, 0x2A):
            # MSE SET and PSO VERIFY CERTIFICATE: taken as they come.
            return OK
        if ins == 0x82:
            # EXTERNAL AUTHENTICATE: the card's answer is a digest of what it was given.
            return hashlib.sha256(bytes(data)).digest() + OK
        return BAD_INS

    def select(self, p1, data):
        if p1 == 0x04:
            self.selected_df = data == AID
            self.ef = None
            return OK if self.selected_df else NOT_FOUND
        fid = int.from_bytes(data, "big") if len(data) == 2 else None
        if p1 == 0x02 and self.selected_df and fid in self.files:
            self.ef = fid
            return OK
        return NOT_FOUND

    def read(self, offset, length):
        if self.ef is None:
            return b"\x69\x86"
        if self.ef == 0x0520 and not self.verified:
            return SECURITY
        content = self.files[self.ef]
        if offset >= len(content):
            return WRONG_LENGTH
        chunk = content[offset:offset + length]
        return chunk + (OK if len(chunk) == length else END_OF_FILE)

    def verify(self, data):
        if self.tries == 0:
            return BLOCKED
        if bytes(data) == self.args.pin.encode("ascii").ljust(8, b"\xFF")[:8]:
            self.tries = 3
            self.verified = True
            return OK
        self.tries -= 1
        return bytes([0x63, 0xC0 | self.tries])


def receive(connection, size):
    data = b""
    while len(data) < size:
        part = connection.recv(size - len(data))
        if not part:
            raise ConnectionError("vpcd closed the connection")
        data += part
    return data


def serve(card, host, port):
    while True:
        try:
            connection = socket.create_connection((host, port))
        except OSError:
            time.sleep(0.2)
            continue
        print("tachograph card in the reader at", host, port, flush=True)
        try:
            while True:
                size = struct.unpack(">H", receive(connection, 2))[0]
                payload = receive(connection, size)
                if size == 1:
                    if payload[0] == 4:
                        answer = card.atr()
                    else:
                        card.reset()
                        continue
                else:
                    answer = card.apdu(payload)
                connection.sendall(struct.pack(">H", len(answer)) + answer)
        except ConnectionError:
            connection.close()


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--host", default="127.0.0.1", help="where vpcd listens")
    parser.add_argument("--reader-port", type=int, default=35963)
    parser.add_argument("--certs", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "bin"))
    parser.add_argument("--type", type=int, choices=[1, 2, 3, 4], default=1,
                        help="1 driver, 2 workshop, 3 control, 4 company card")
    today = datetime.date.today()
    parser.add_argument("--valid-from", default=str(today.replace(year=today.year - 1)))
    parser.add_argument("--valid-to", default=str(today.replace(year=today.year + 4)))
    parser.add_argument("--pin", default="1234")
    parser.add_argument("--number", default="RUD0000012345000")
    parser.add_argument("--nation", type=int, default=0x25)
    parser.add_argument("--surname", default="IVANOV")
    parser.add_argument("--first-names", default="IVAN")
    parser.add_argument("--year", default="24")
    parser.add_argument("--atr-serial", default="00123456")
    parser.add_argument("--broken-chain", action="store_true",
                        help="the card certificate is signed by another CA than that of EF C208")
    args = parser.parse_args()
    if args.broken_chain:
        args.certs = os.path.join(args.certs, "rogue")
    serve(Card(args), args.host, args.reader_port)


if __name__ == "__main__":
    sys.exit(main())
