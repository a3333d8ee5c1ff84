#!/usr/bin/env python3
"""Stand-in for a QubeVu dimensioner's web service: answers POST /WebServices/QubeVuService/Status
with the capture of its own set item (dimensions in cm, weight in kg as the scale reports it:
an integer and a power-of-ten factor). Each Status call counts as a new capture.

    qubevu.py PORT --dims 40,30,12.5 --weight 2.5
"""
import argparse
import datetime
import itertools
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

NAMESPACE = "http://postea.com/WebServices/QubeVu"


def status_xml(capture_id, dims, weight):
    length, width, height = dims
    now = datetime.datetime.now().isoformat(timespec="seconds")
    return (
        '<?xml version="1.0" encoding="utf-8"?>'
        '<QVStatus xmlns="%s" Status="Idle" CaptureId="%d">'
        "<DateTime>%s</DateTime>"
        '<CapturedData CaptureId="%d">'
        '<Dimensions DimUnit="cm"><Length>%g</Length><Width>%g</Width><Height>%g</Height></Dimensions>'
        "<ScaleData><Weight>%d</Weight><ScaleFactor>-3</ScaleFactor><IsStable>true</IsStable><WeightUnit>kg</WeightUnit></ScaleData>"
        "</CapturedData></QVStatus>"
        % (NAMESPACE, capture_id, now, capture_id, length, width, height, round(weight * 1000))
    )


def main():
    parser = argparse.ArgumentParser()
    parser.add_argument("port", type=int)
    parser.add_argument("--dims", default="40,30,12.5")
    parser.add_argument("--weight", type=float, default=2.5)
    args = parser.parse_args()
    dims = [float(d) for d in args.dims.split(",")]
    captures = itertools.count(1)

    class Handler(BaseHTTPRequestHandler):
        def do_POST(self):
            self.rfile.read(int(self.headers.get("Content-Length") or 0))
            if self.path != "/WebServices/QubeVuService/Status":
                self.send_error(404)
                return
            body = status_xml(next(captures), dims, args.weight).encode()
            self.send_response(200)
            self.send_header("Content-Type", "text/xml; charset=utf-8")
            self.send_header("Content-Length", str(len(body)))
            self.end_headers()
            self.wfile.write(body)

    ThreadingHTTPServer(("127.0.0.1", args.port), Handler).serve_forever()


if __name__ == "__main__":
    main()
