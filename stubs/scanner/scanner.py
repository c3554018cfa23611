#!/usr/bin/env python3
"""Stand-in for the serial scanner devices (CalteVik, PressTuner, JetMem, PermTester) that the
scan dialog downloads from. It opens a pseudo-terminal, links its slave device where the port
settings and SerialPort.GetPortNames find it (default /dev/ttyUSB0, which needs root), and
speaks the protocol that the scanner type's data provider expects, sending the scans of an
input file. Under Mono, SerialPort.Open needs the modem-ioctl shim beside this file
(LD_PRELOAD=stubs/scanner/ioctlshim.so for the program that opens the port).

Usage:
    python3 stubs/scanner/scanner.py TYPE SCANFILE [--link PATH] [--auto SECONDS]

    TYPE      CalteVik, PressTuner, JetMem or PermTester
    SCANFILE  the scans to send: one scan per line, its values separated by commas, e.g.
                  12.5,13.1,12.9,1,14.2
              Blank lines and lines starting with '#' are skipped. PressTuner and JetMem send
              whole numbers (values are rounded; PressTuner's fit 0..9998). A CalteVik line
              starting with "FFT:" is sent as one FFT scan in the eight blocks D..K.
    --link    where to link the pty's slave device (default /dev/ttyUSB0); an existing symlink
              there is replaced, and removed again on exit
    --auto    also send the scans this many seconds after each open of the port, as if the
              button were pressed, so a download (PressTuner, JetMem, PermTester) or the port
              search (any type) runs unattended; 3 suits the providers, which drop what arrives
              in their first second. Not for CalteVik downloads, which ask with "D".

Protocols (as the providers in ScanDownload/src/DataTier read them):
    CalteVik    answers the request "D\\0" with one block per scan: 'P', a 14-character header
                whose third character is the block type (M, or D..K for the parts of an FFT
                scan), then the values as comma-separated text; then it is silent.
    PressTuner  on a press of the scanner's button: "SA1300B1000G0000", then per scan '.', a
                13-character record header and the values as 4-digit fields; then "E".
    JetMem      on a press of the button: "00# F\\r", then per scan the values one per '\\r'
                line and a 'Z'; then "E".
    PermTester  on a press of the button: per scan 'P', a 14-character header and the values
                as comma-separated text; then "E".
    The button is pressed by Enter on this program's standard input, by SIGUSR1, or by --auto;
    a press sends the scans for every type (the port search waits for a scanner to send).
"""
import argparse
import os
import select
import signal
import sys
import time
import tty

TYPES = ("CalteVik", "PressTuner", "JetMem", "PermTester")


def read_scans(path):
    """Returns the scans of the input file as lists of value texts (the FFT: prefix kept apart)."""
    scans = []
    with open(path) as f:
        for line in f:
            line = line.strip()
            if not line or line.startswith("#"):
                continue
            fft = line.startswith("FFT:")
            if fft:
                line = line[4:]
            values = [v.strip() for v in line.split(",") if v.strip()]
            for v in values:
                float(v)  # a value that is not a number stops here with its text
            scans.append((fft, values))
    return scans


def decimals(values):
    # repr never writes an upper-case 'E' or a 'P', the letters that cut the blocks.
    return ",".join(repr(float(v)) for v in values) + ","


def calte_vik(scans):
    blocks = []
    for n, (fft, values) in enumerate(scans, 1):
        if not fft:
            blocks.append("P%02dM%011d%s" % (n % 100, len(values), decimals(values)))
            continue
        size = -(-len(values) // 8)
        for k, kind in enumerate("DEFGHIJK"):
            part = values[k * size:(k + 1) * size]
            blocks.append("P%02d%s%011d%s" % (n % 100, kind, len(part), decimals(part)))
    text = "".join(blocks)
    if len(text) <= 1042:
        print("warning: %d characters; the CalteVik provider rejects 1042 or fewer" % len(text),
              flush=True)
    return text


def press_tuner(scans):
    records = []
    for n, (_, values) in enumerate(scans, 1):
        fields = "".join("%04d" % min(max(round(float(v)), 0), 9998) for v in values)
        records.append(".%03d%04d000000%s" % (n % 1000, len(values) % 10000, fields))
    if len(records) < 2:
        print("warning: the PressTuner provider rejects fewer than 2 scans", flush=True)
    return "SA1300B1000G0000" + "".join(records) + "E"


def jet_mem(scans):
    blocks = ["\r".join(str(round(float(v))) for v in values) + "\rZ" for _, values in scans]
    return "00# F\r" + "".join(blocks) + "E"


def perm_tester(scans):
    blocks = ["P%03d%05d000000%s" % (n % 1000, len(values) % 100000, decimals(values))
              for n, (_, values) in enumerate(scans, 1)]
    return "".join(blocks) + "E"


def main():
    parser = argparse.ArgumentParser(description="Serial scanner stand-in on a pseudo-terminal.")
    parser.add_argument("type", choices=TYPES)
    parser.add_argument("scanfile")
    parser.add_argument("--link", default="/dev/ttyUSB0")
    parser.add_argument("--auto", type=float)
    args = parser.parse_args()

    scans = read_scans(args.scanfile)
    build = {"CalteVik": calte_vik, "PressTuner": press_tuner, "JetMem": jet_mem,
             "PermTester": perm_tester}[args.type]
    reply = build(scans).encode("ascii")

    master, slave = os.openpty()
    tty.setraw(slave)
    slave_name = os.ttyname(slave)
    # With no slave open, poll on the master reports POLLHUP: that is how an open port shows.
    os.close(slave)
    if os.path.islink(args.link):
        os.remove(args.link)
    os.symlink(slave_name, args.link)

    def stop(*_):
        if os.path.islink(args.link) and os.readlink(args.link) == slave_name:
            os.remove(args.link)
        sys.exit(0)

    pressed = []
    signal.signal(signal.SIGTERM, stop)
    signal.signal(signal.SIGINT, stop)
    signal.signal(signal.SIGUSR1, lambda *_: pressed.append(True))

    poller = select.poll()
    poller.register(master, select.POLLIN)
    use_stdin = sys.stdin is not None and not sys.stdin.closed
    if use_stdin:
        poller.register(0, select.POLLIN)
    print("%s scanner with %d scans on %s -> %s" % (args.type, len(scans), args.link, slave_name),
          flush=True)

    def send(why):
        view = memoryview(reply)
        while view:
            view = view[os.write(master, view):]
        print("sent %d scans (%d bytes) %s" % (len(scans), len(reply), why), flush=True)

    opened_at = None
    sent_since_open = False
    request = b""
    while True:
        events = dict(poller.poll(100))
        if use_stdin and events.get(0, 0) & (select.POLLIN | select.POLLHUP):
            line = os.read(0, 1024)
            if not line:
                poller.unregister(0)
                use_stdin = False
            elif b"\n" in line:
                pressed.append(True)
        if events.get(master, 0) & select.POLLIN:
            try:
                request += os.read(master, 4096)
            except OSError:
                pass
        if events.get(master, 0) & select.POLLHUP:
            if opened_at is not None:
                print("port closed", flush=True)
            opened_at, sent_since_open, request = None, False, b""
            time.sleep(0.1)
        elif opened_at is None:
            opened_at = time.monotonic()
            print("port opened", flush=True)
        if args.type == "CalteVik" and b"D\0" in request:
            send('for "D"')
        if args.type != "CalteVik" or b"D\0" in request:
            request = b""
        if pressed:
            del pressed[:]
            send("on button press")
        elif (args.auto is not None and opened_at is not None and not sent_since_open
              and time.monotonic() - opened_at >= args.auto):
            sent_since_open = True
            send("%g s after open" % args.auto)


if __name__ == "__main__":
    main()
