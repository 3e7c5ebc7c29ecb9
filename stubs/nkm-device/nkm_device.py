#!/usr/bin/env python3
"""Stand-in for the NKM interface device (an STM32F103 adapter) with a navigation crypto module
behind it, on a pseudo-terminal whose name is linked at --port.

Adapter frames: 02, length low, length high, command, data, check byte; the length counts the
command byte and the data, the check byte is the XOR of every byte after the 02. Answers: 02,
length (status byte and data), status, data, check byte. NKM_COMMAND carries a module frame of
the same layout, and its answer data is the module's answer frame. The module's state comes from
the command line; its certificates are made by make_certs.sh.
"""
import argparse
import datetime
import math
import os
import random
import select
import struct
import subprocess
import sys
import tempfile
import tty

# Adapter commands
NKM_PRESENT, NKM_POWERUP, NKM_POWEROFF, NKM_COMMAND = 0xC0, 0xC1, 0xC2, 0xC4
NKM_INTERFACE_SET, NKM_BITRATE_SET, NKM_READ_PARAMETERS = 0xC5, 0xC8, 0xCD
# Adapter status codes
NO_ERROR, NOT_RESPONDING, WRONG_INTERFACE, UNKNOWN_COMMAND = 0x00, 0x41, 0x45, 0xA0
# Module commands
GET_DATETIME, STATUS, ACTIVATION_DATA_NKM = 0x04, 0x32, 0x33
INSERT_CARD, REMOVE_CARD, VERIFY_CERTIFICATE, INTERNAL_AUTHENTICATE = 0x40, 0x41, 0x42, 0x43
EXTERNAL_AUTHENTICATE, GET_CERTIFICATE, SELECT_KEY, GET_KEY_IDS = 0x44, 0x49, 0x4A, 0x4B
ADD_FAULT_RECORD, GET_NAV_POSITION = 0x57, 0x61
# Module answer codes other than 0
RC_FAULT, RC_WRONG_DATA, RC_KEY_UNKNOWN, RC_NO_CARD, RC_UNKNOWN = 0x6F, 0x6A, 0x69, 0x68, 0x6D


def check_byte(data):
    value = 0
    for byte in data:
        value ^= byte
    return value


def frame(first, data):
    body = bytes([len(data) + 1 & 0xFF, len(data) + 1 >> 8, first]) + data
    return b"\x02" + body + bytes([check_byte(body)])


def bcd(value):
    return bytes(int(value[i:i + 2], 16) for i in range(0, len(value), 2))


class Module:
    """The navigation crypto module: answers module frames from the state it was given."""

    def __init__(self, args):
        self.args = args
        self.polls = 0
        self.fixes = 0
        self.ca = None
        self.card = None
        self.certs = {0: self.read_der("ca"), 1: self.read_der("module")}

    def read_der(self, name):
        path = os.path.join(self.args.certs, name + ".der")
        with open(path, "rb") as file:
            return file.read()

    def clock(self):
        return datetime.datetime.utcnow() + datetime.timedelta(minutes=self.args.clock_offset)

    def answer(self, command, data):
        """Returns (answer code, answer data) for one module command."""
        a = self.args
        if command == STATUS:
            if a.fault == "status":
                return RC_FAULT, b""
            return 0, bytes([a.init, a.hw, 0, 0])
        if command == ACTIVATION_DATA_NKM:
            if a.fault == "activation":
                return RC_FAULT, b""
            payload = bytearray(106)
            payload[0] = a.init
            payload[74:90] = a.hwg_code.encode("ascii").ljust(16)[:16]
            payload[90:106] = a.module_serial.encode("ascii").ljust(16)[:16]
            return 0, bytes(payload)
        if command == GET_DATETIME:
            if a.fault == "datetime":
                return RC_FAULT, b""
            return 0, bcd(self.clock().strftime("%y%m%d%H%M%S"))
        if command == ADD_FAULT_RECORD:
            return (RC_FAULT, b"") if a.fault == "flash" else (0, b"")
        if command == GET_NAV_POSITION:
            return 0, self.position()
        if command == GET_CERTIFICATE:
            if not data or data[0] not in self.certs or not a.init & 2:
                return RC_WRONG_DATA, b""
            return 0, self.certs[data[0]]
        if command == INSERT_CARD:
            # The card insertion record (VuCardIWRecord) is 129 bytes.
            if len(data) != 129:
                return RC_WRONG_DATA, b""
            self.card = data
            return 0, b""
        if self.card is None and command in (SELECT_KEY, VERIFY_CERTIFICATE, INTERNAL_AUTHENTICATE, EXTERNAL_AUTHENTICATE):
            return RC_NO_CARD, b""
        if command == REMOVE_CARD:
            self.card = None
            return 0, b""
        if command == SELECT_KEY:
            return (0, b"") if a.known_card_ca else (RC_KEY_UNKNOWN, b"")
        if command == VERIFY_CERTIFICATE:
            return self.verify(data[1], data[2:])
        if command == GET_KEY_IDS:
            # Three 16-byte key identifiers: the module key, the module certificate's CA key and
            # the root key.
            return 0, b"".join(bytes([i]) * 16 for i in (0xA1, 0xA2, 0xA3))
        if command == INTERNAL_AUTHENTICATE:
            return 0, self.sign(data[1:])
        if command == EXTERNAL_AUTHENTICATE:
            return (0, b"") if len(data) > 1 else (RC_WRONG_DATA, b"")
        return RC_UNKNOWN, b""

    def verify(self, index, der):
        """Index 0 is the card's CA certificate, 1 the card certificate, checked against it."""
        with tempfile.TemporaryDirectory() as folder:
            cert = os.path.join(folder, "cert.der")
            with open(cert, "wb") as file:
                file.write(der)
            if subprocess.run(["openssl", "x509", "-inform", "DER", "-in", cert, "-noout"],
                              capture_output=True).returncode != 0:
                return RC_WRONG_DATA, b""
            if index == 0:
                self.ca = der
                return 0, b""
            if self.ca is None:
                return RC_KEY_UNKNOWN, b""
            pems = []
            for name, value in (("ca", self.ca), ("card", der)):
                pem = os.path.join(folder, name + ".pem")
                subprocess.run(["openssl", "x509", "-inform", "DER", "-out", pem], input=value, check=True)
                pems.append(pem)
            ok = subprocess.run(["openssl", "verify", "-partial_chain", "-no_check_time", "-CAfile", pems[0], pems[1]],
                                capture_output=True).returncode == 0
            return (0, b"") if ok else (RC_WRONG_DATA, b"")

    def sign(self, challenge):
        """The module's answer to the card's challenge: a signature with its private key."""
        key = os.path.join(self.args.certs, "module.key")
        result = subprocess.run(["openssl", "dgst", "-sha256", "-sign", key], input=challenge,
                                capture_output=True, check=True)
        return result.stdout

    def position(self):
        """A fix (95) near the true point with noise, or no fix (A6): the first --no-fix polls and
        every poll after --lose-fix-after fixes give none."""
        a = self.args
        self.polls += 1
        now = datetime.datetime.utcnow()
        lost = a.lose_fix_after and self.fixes >= a.lose_fix_after
        if self.polls <= a.no_fix or lost:
            return b"\xA6" + bcd(now.strftime("%y%m%d%H%M%S")) + bytes(19)
        self.fixes += 1
        north, east, up = (random.gauss(0, a.noise) for _ in range(3))
        lat = a.lat + north / 111320.0
        lon = a.lon + east / (111320.0 * math.cos(math.radians(a.lat)))
        return (b"\x95" + bcd(now.strftime("%y%m%d%H%M%S")) + bytes([a.speed])
                + struct.pack(">H", max(0, int(round(a.height + up))))
                + struct.pack(">d", lat * 1e8) + struct.pack(">d", lon * 1e8))


class Adapter:
    """The interface device: answers adapter frames and hands module frames to the module."""

    def __init__(self, args):
        self.args = args
        self.module = Module(args)
        self.powered = False

    def answer(self, command, data):
        a = self.args
        if command in a.fail:
            return a.fail[command], b""
        if command == NKM_READ_PARAMETERS:
            return NO_ERROR, bytes.fromhex(a.serial)
        if command == NKM_PRESENT:
            return NO_ERROR, b"\x01"
        if command == NKM_INTERFACE_SET:
            return (NO_ERROR, b"") if len(data) == 1 and data[0] <= 3 else (WRONG_INTERFACE, b"")
        if command == NKM_BITRATE_SET:
            return NO_ERROR, b""
        if command in (NKM_POWERUP, NKM_POWEROFF):
            self.powered = command == NKM_POWERUP
            return NO_ERROR, b""
        if command == NKM_COMMAND:
            if not self.powered:
                return NOT_RESPONDING, b""
            if len(data) < 5 or data[0] != 2 or check_byte(data[1:-1]) != data[-1]:
                return NOT_RESPONDING, b""
            code, payload = self.module.answer(data[3], data[4:-1])
            return NO_ERROR, frame(code, payload)
        return UNKNOWN_COMMAND, b""

    def serve(self, master):
        buffer = b""
        while True:
            select.select([master], [], [])
            buffer += os.read(master, 4096)
            while buffer:
                start = buffer.find(b"\x02")
                if start < 0:
                    buffer = b""
                    break
                buffer = buffer[start:]
                if len(buffer) < 3:
                    break
                size = 4 + (buffer[1] | buffer[2] << 8)
                if len(buffer) < size:
                    break
                request, buffer = buffer[:size], buffer[size:]
                if check_byte(request[1:-1]) != request[-1]:
                    continue
                command = request[3]
                if command in self.args.silent:
                    continue
                code, payload = self.answer(command, request[4:-1])
                reply = frame(code, payload)
                if command in self.args.bad_check:
                    reply = reply[:-1] + bytes([reply[-1] ^ 0xFF])
                os.write(master, reply)


def hex_code(text):
    return int(text, 16)


def failure(text):
    command, code = text.split(":")
    return int(command, 16), int(code, 16)


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", required=True, help="path where the pty is linked")
    parser.add_argument("--certs", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "bin"))
    parser.add_argument("--serial", default="0102030405060708", help="adapter serial number, 8 bytes hex")
    parser.add_argument("--init", type=hex_code, default=0x07,
                        help="status byte 0: 1 initialized, 2 certificates, 4 module activated, 8 vehicle, 10 blocked")
    parser.add_argument("--hw", type=hex_code, default=0x1F,
                        help="status byte 1: 1 navigation, 2 crypto, 4 accelerometer, 8 clock, 10 microcontroller")
    parser.add_argument("--fault", choices=["flash", "status", "activation", "datetime"], help="fault that the module reports")
    parser.add_argument("--clock-offset", type=float, default=0, help="module clock minus UTC, minutes")
    parser.add_argument("--module-serial", default="NKM0000000000042")
    parser.add_argument("--hwg-code", default="HWG0000000000017")
    parser.add_argument("--known-card-ca", action="store_true", help="SELECT_KEY finds the card's CA key")
    parser.add_argument("--lat", type=float, default=55.81562495)
    parser.add_argument("--lon", type=float, default=37.63708065)
    parser.add_argument("--height", type=float, default=198)
    parser.add_argument("--speed", type=int, default=0)
    parser.add_argument("--noise", type=float, default=2.0, help="sigma of positions, metres")
    parser.add_argument("--no-fix", type=int, default=0, help="polls answering A6 before the first fix")
    parser.add_argument("--lose-fix-after", type=int, default=0, help="fixes before the fix is lost")
    parser.add_argument("--seed", type=int)
    parser.add_argument("--fail", type=failure, action="append", default=[],
                        help="CMD:CODE, adapter command answered with that status")
    parser.add_argument("--bad-check", type=hex_code, action="append", default=[], help="adapter command answered with a wrong check byte")
    parser.add_argument("--silent", type=hex_code, action="append", default=[], help="adapter command left unanswered")
    args = parser.parse_args()
    args.fail = dict(args.fail)
    random.seed(args.seed)

    master, slave = os.openpty()
    tty.setraw(slave)
    if os.path.lexists(args.port):
        os.remove(args.port)
    os.symlink(os.ttyname(slave), args.port)
    print("nkm-device on", os.ttyname(slave), "linked at", args.port, flush=True)
    try:
        Adapter(args).serve(master)
    except KeyboardInterrupt:
        pass
    finally:
        os.remove(args.port)


if __name__ == "__main__":
    sys.exit(main())
