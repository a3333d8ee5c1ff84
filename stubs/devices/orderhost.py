#!/usr/bin/env python3
"""Stand-in for the order host's connector (DSHost): HTTPS POST /DSHost/ProcessMessage with the
page's message {"data": {"command": ..., "orderNumber": ..., ...}}. It keeps the orders it is
sent: update_order stores the message's fields on the order, get_order returns the order,
void_order marks it void. A message it cannot read gets 400 Bad Request.

    orderhost.py PORT CERTFILE KEYFILE
"""
import json
import ssl
import sys
import threading
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

orders = {}
lock = threading.Lock()


def process(message):
    data = message["data"]
    command, number = data["command"], data["orderNumber"]
    with lock:
        order = orders.get(number)
        if command == "update_order":
            order = orders.setdefault(number, {"orderNumber": number, "status": "open"})
            order.update({k: v for k, v in data.items() if k not in ("command", "orderNumber")})
        elif command not in ("get_order", "void_order"):
            raise KeyError(command)
        elif order is None:
            return {"ResponseType": command, "Error": True, "ErrorMessage": "Order %s not found" % number}
        elif command == "void_order":
            if order["status"] == "void":
                return {"ResponseType": command, "Error": True, "ErrorMessage": "Order %s is already void" % number}
            order["status"] = "void"
        return {"ResponseType": command, "Error": False, "ErrorMessage": "", "Order": order}


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        if self.path != "/DSHost/ProcessMessage":
            self.send_error(404)
            return
        try:
            answer = json.dumps(process(json.loads(body))).encode()
        except (ValueError, KeyError, TypeError):
            self.send_error(400)
            return
        self.send_response(200)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(answer)))
        self.end_headers()
        self.wfile.write(answer)


def main():
    port, certfile, keyfile = int(sys.argv[1]), sys.argv[2], sys.argv[3]
    server = ThreadingHTTPServer(("127.0.0.1", port), Handler)
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(certfile, keyfile)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
