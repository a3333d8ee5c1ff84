#!/usr/bin/env python3
"""Stand-in for a serial scale or a serial dimensioner: a pseudo-terminal whose other end is
linked at PATH (open it as the serial port). It answers each command it recognises in that
device's format, computed from its own set weight (pounds) and dimensions (inches).

    serialdevice.py scale PATH --weight 12.34
    serialdevice.py dimensioner PATH --dims 16,12,5 --weight 3.5
"""
import argparse
import os
import tty


def scale_reply(command, weight):
    kg = weight / 2.20462
    if command == b"S\r\n":  # Mettler Toledo SICS: weight in kg
        return ("S S " + ("%.3f" % kg).rjust(11) + " kg \r\n").encode()
    if command == b"~":  # Detecto: pounds and ounces
        pounds = int(weight)
        ounces = (weight - pounds) * 16
        return ("\x02%4dLB %5.1fOZ" % (pounds, ounces)).ljust(20).encode() + b"\r"
    if command.startswith(b"W"):  # Toledo PS series, Weightronix, PS60: "W", "W*", "W\r"
        return ("\x02%7.2fLB\r" % weight).encode()
    # any other request: the weight as a generic continuous-output scale prints it
    return ("ST,GS,%8.2f,lb\r\n" % weight).encode()


def dimensioner_reply(command, dims, weight):
    length, width, height = dims
    if command == b"D\r":  # Data Trak and alike: LLLWWWHHH
        return ("\x02%03d%03d%03d\r" % (round(length), round(width), round(height))).encode()
    if command == b"\r":  # Mettler Toledo integrated dimensioner
        return ("DIM=%g,%g,%g;DS=6;WT=%g;WU=LB;DU=IN\x03" % (length, width, height, weight)).encode()
    if b"\x02M\x03" in command:  # CubiScan measure
        return ("\x02MAH,U,I,L%.1f,W%.1f,H%.1f,K%.2f\x03\r\n" % (length, width, height, weight)).encode()
    if command.startswith(b"EC,GET"):  # ExpressCube, dims and weight with their units
        return ("EC,GET,41,42,45,%.2f,in,%.2f,in,%.2f,in,%.2f,lb\r\n" % (length, width, height, weight)).encode()
    return b""


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("kind", choices=["scale", "dimensioner"])
    parser.add_argument("path")
    parser.add_argument("--weight", type=float, default=0.0)
    parser.add_argument("--dims", default="1,1,1")
    args = parser.parse_args()
    dims = [float(d) for d in args.dims.split(",")]

    master, slave = os.openpty()
    tty.setraw(slave)  # the slave stays open here too, so the port can be opened and closed freely
    if os.path.lexists(args.path):
        os.remove(args.path)
    os.symlink(os.ttyname(slave), args.path)

    while True:
        command = os.read(master, 1024)
        if args.kind == "scale":
            reply = scale_reply(command, args.weight)
        else:
            reply = dimensioner_reply(command, dims, args.weight)
        if reply:
            os.write(master, reply)


if __name__ == "__main__":
    main()
