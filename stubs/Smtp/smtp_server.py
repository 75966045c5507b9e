#!/usr/bin/env python3
"""Stand-in for the mail server the portal sends through (the SMTP settings of Configuration).

Listens on 127.0.0.1:PORT and keeps every message it receives as a .eml file in FOLDER
(the envelope sender and recipients as X-Envelope headers, then the message as sent).
Usage: smtp_server.py PORT FOLDER
"""
import os
import socketserver
import sys
import time


class Session(socketserver.StreamRequestHandler):
    def reply(self, line):
        self.wfile.write((line + "\r\n").encode())

    def handle(self):
        sender, recipients = "", []
        self.reply("220 localhost SMTP stand-in")
        while True:
            line = self.rfile.readline()
            if not line:
                return
            command = line.decode("utf-8", "replace").strip()
            verb = command[:4].upper()
            if verb in ("HELO", "EHLO"):
                self.reply("250 localhost")
            elif verb == "MAIL":
                sender, recipients = command[10:].strip(), []
                self.reply("250 OK")
            elif verb == "RCPT":
                recipients.append(command[8:].strip())
                self.reply("250 OK")
            elif verb == "DATA":
                self.reply("354 End data with <CR><LF>.<CR><LF>")
                lines = []
                while True:
                    data = self.rfile.readline()
                    if not data or data in (b".\r\n", b".\n"):
                        break
                    lines.append(data[1:] if data.startswith(b"..") else data)
                self.keep(sender, recipients, b"".join(lines))
                self.reply("250 OK kept")
            elif verb == "RSET":
                sender, recipients = "", []
                self.reply("250 OK")
            elif verb == "QUIT":
                self.reply("221 Bye")
                return
            else:
                self.reply("250 OK")

    def keep(self, sender, recipients, message):
        name = os.path.join(self.server.folder, "%d-%d.eml" % (time.time_ns(), os.getpid()))
        with open(name, "wb") as f:
            f.write(("X-Envelope-From: %s\r\nX-Envelope-To: %s\r\n" % (sender, ", ".join(recipients))).encode())
            f.write(message)


class Server(socketserver.ThreadingTCPServer):
    allow_reuse_address = True
    daemon_threads = True


if __name__ == "__main__":
    port, folder = int(sys.argv[1]), sys.argv[2]
    os.makedirs(folder, exist_ok=True)
    server = Server(("127.0.0.1", port), Session)
    server.folder = folder
    server.serve_forever()
