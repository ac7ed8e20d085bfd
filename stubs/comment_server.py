#!/usr/bin/python3
"""Stand-in for the comment server that Helper.DownloadXmlFile reads from.

Serves <cid>.xml from FOLDER on 127.0.0.1, reached as an HTTP proxy: whatever host the request
names, the last part of its path is looked up in FOLDER; a cid it lacks gets 404.
Usage: comment_server.py FOLDER [PORT]   (PORT 0 or none: a free port; the port is printed)
"""
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit

FOLDER = sys.argv[1]


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        name = os.path.basename(urlsplit(self.path).path)
        path = os.path.join(FOLDER, name)
        if not name.endswith(".xml") or not os.path.isfile(path):
            self.send_error(404)
            return
        with open(path, "rb") as f:
            data = f.read()
        self.send_response(200)
        self.send_header("Content-Type", "text/xml; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)


server = ThreadingHTTPServer(("127.0.0.1", int(sys.argv[2]) if len(sys.argv) > 2 else 0), Handler)
print("port", server.server_address[1], flush=True)
server.serve_forever()
