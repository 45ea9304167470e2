#!/usr/bin/env python3
# Stand-in for the vendor's update server (www.vendor.example), which the add-in's Options dialog
# asks for its version file (.../pvinventorversion.txt) on Check for Updates. It answers every GET,
# whatever the host and path, with the version given, so a run reaches it as its HTTP proxy:
#   python3 serve.py PORT VERSION          e.g. python3 serve.py 8089 01.01.00.0010
#   http_proxy=http://127.0.0.1:8089 MONO_IOMAP=all mono AddInHost.exe options
# VERSION may also be a file holding the version.
import http.server, os, sys

port, version = int(sys.argv[1]), sys.argv[2]
if os.path.isfile(version):
    version = open(version).read()
body = version.encode()

class Handler(http.server.BaseHTTPRequestHandler):
    def do_GET(self):
        self.send_response(200)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

http.server.HTTPServer(("127.0.0.1", port), Handler).serve_forever()
