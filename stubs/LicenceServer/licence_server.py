#!/usr/bin/env python3
"""Stand-in for the licence server: it listens on 127.0.0.1 (port from argv, default 8091) and refuses every
licence request with 403, so no licence file is ever written."""
import http.server, sys


class Refuse(http.server.BaseHTTPRequestHandler):
    def refuse(self):
        body = b"licence refused"
        self.send_response(403)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    do_GET = do_POST = refuse

    def log_message(self, *args):
        pass


http.server.HTTPServer(("127.0.0.1", int(sys.argv[1]) if len(sys.argv) > 1 else 8091), Refuse).serve_forever()
