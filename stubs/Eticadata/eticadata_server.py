#!/usr/bin/env python3
"""Stand-in for the Eticadata web API that EticadataApiImportEmployees calls.

Usage: eticadata_server.py PORT EMPLOYEES_JSON [USER PASSWORD]
  POST /login      {"strUser", "strPass", ...}  -> a session cookie when the user and password match (else 401)
  POST /open       {"intEmpresa", ...}          -> opens the company for the session's cookie
  GET  /employees                               -> the employees of EMPLOYEES_JSON (a list of objects with
                                                   intCodigo, strNome, strMorada1, strCodPostal, strCidade,
                                                   strTelefone, strTelemovel, strEmail, bitInativo) once the
                                                   session opened a company
"""
import json
import sys
import uuid
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

PORT = int(sys.argv[1])
EMPLOYEES = sys.argv[2]
USER, PASSWORD = (sys.argv[3], sys.argv[4]) if len(sys.argv) > 4 else ("admin", "admin")
sessions = {}  # cookie value -> company opened


class Handler(BaseHTTPRequestHandler):
    def answer(self, status, body, cookie=None):
        data = json.dumps(body).encode("utf-8")
        self.send_response(status)
        self.send_header("Content-Type", "application/json; charset=utf-8")
        self.send_header("Content-Length", str(len(data)))
        if cookie:
            self.send_header("Set-Cookie", "EticadataSession=%s; Path=/" % cookie)
        self.end_headers()
        self.wfile.write(data)

    def session(self):
        for part in self.headers.get("Cookie", "").split(";"):
            name, _, value = part.strip().partition("=")
            if name == "EticadataSession" and value in sessions:
                return value
        return None

    def body(self):
        length = int(self.headers.get("Content-Length") or 0)
        try:
            return json.loads(self.rfile.read(length) or b"{}")
        except ValueError:
            return {}

    def do_POST(self):
        request = self.body()
        if self.path.rstrip("/").endswith("/login"):
            if request.get("strUser") != USER or request.get("strPass") != PASSWORD:
                return self.answer(401, {"Sucesso": False, "Mensagem": "Invalid user or password"})
            cookie = uuid.uuid4().hex
            sessions[cookie] = None
            return self.answer(200, {"Sucesso": True}, cookie)
        if self.path.rstrip("/").endswith("/open"):
            cookie = self.session()
            if cookie is None:
                return self.answer(401, {"Sucesso": False, "Mensagem": "No session"})
            sessions[cookie] = request.get("intEmpresa")
            return self.answer(200, {"Sucesso": True, "Empresa": sessions[cookie]})
        self.answer(404, {"Sucesso": False})

    def do_GET(self):
        if self.path.rstrip("/").endswith("/employees"):
            cookie = self.session()
            if cookie is None or sessions[cookie] is None:
                return self.answer(401, {"Sucesso": False, "Mensagem": "No company open"})
            with open(EMPLOYEES, encoding="utf-8") as f:
                return self.answer(200, json.load(f))
        self.answer(404, {"Sucesso": False})

    def log_message(self, fmt, *args):
        sys.stderr.write("eticadata: " + fmt % args + "\n")


ThreadingHTTPServer(("127.0.0.1", PORT), Handler).serve_forever()
