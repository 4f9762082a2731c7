#!/usr/bin/env python3
"""Stand-in for the vendor's update server and update web service, plus the
certify API of the licence server (which always refuses).

  python3 update_server.py --port PORT --root DIR --record FILE

* GET /<path>            file under ROOT; "<path>.zip" that does not exist but
                         whose "<path>" does is zipped on the fly (one entry,
                         base name, deflate).  404 otherwise.
* POST .../ERPUUpdateService.asmx   SOAP 1.1 (tempuri.org, doc/literal wrapped);
                         every call is appended to FILE as one JSON line
                         {"method": ..., "args": {...}}.
* POST /api/<Controller> (form)  -> text "False";  GET /api/<Controller>/... -> [].
Binds 127.0.0.1 only; prints "listening on 127.0.0.1:PORT" once ready.
"""
import argparse
import io
import json
import os
import sys
import threading
import zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl, unquote, urlsplit
from xml.etree import ElementTree as ET
from xml.sax.saxutils import escape

TNS = "http://tempuri.org/"
SOAP_NS = "http://schemas.xmlsoap.org/soap/envelope/"
ENVELOPE = ('<?xml version="1.0" encoding="utf-8"?>'
            '<soap:Envelope xmlns:soap="%s" xmlns:xsi="http://www.w3.org/2001/XMLSchema-instance"'
            ' xmlns:xsd="http://www.w3.org/2001/XMLSchema"><soap:Body>%%s</soap:Body></soap:Envelope>' % SOAP_NS)
LOGGING = {"UpdateServerInfo", "InsertNewUpdateLog", "InsertReadyLog", "InsertUpdateError",
           "InsertServerKey", "InsertDBInfo", "BringClientInfomation", "ReportCustomerImage",
           "InsertMenu"}
LICENCE = {"GetBiznoToSerial", "UseUpdateScheduleAndGetModuleInfo"}


class Fault(Exception):
    pass


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"
    server_version = "ERPUUpdateStandIn/1.0"

    def log_message(self, fmt, *args):  # keep stdout/stderr quiet
        if self.server.verbose:
            sys.stderr.write("%s - %s\n" % (self.address_string(), fmt % args))

    # ---- helpers -------------------------------------------------------
    def send(self, code, body, ctype="application/octet-stream"):
        if isinstance(body, str):
            body = body.encode("utf-8")
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def body(self):
        n = int(self.headers.get("Content-Length") or 0)
        return self.rfile.read(n) if n > 0 else b""

    def record(self, method, args):
        line = json.dumps({"method": method, "args": args}, ensure_ascii=False)
        if self.server.record:
            with self.server.lock, open(self.server.record, "a", encoding="utf-8") as f:
                f.write(line + "\n")

    def local(self, rel):
        root = self.server.root
        p = os.path.realpath(os.path.join(root, *[s for s in rel.split("/") if s not in ("", ".", "..")]))
        return p if p == root or p.startswith(root + os.sep) else None

    # ---- GET: files, on-the-fly zips, certify API ------------------------
    def do_GET(self):
        path = unquote(urlsplit(self.path).path)
        if path.lower().startswith("/api/"):
            self.record("GET " + path, dict(parse_qsl(urlsplit(self.path).query)))
            return self.send(200, "[]", "application/json; charset=utf-8")
        p = self.local(path)
        if p and os.path.isfile(p):
            with open(p, "rb") as f:
                return self.send(200, f.read())
        if p and p.lower().endswith(".zip") and os.path.isfile(p[:-4]):
            buf = io.BytesIO()
            with zipfile.ZipFile(buf, "w", zipfile.ZIP_DEFLATED) as z:
                z.write(p[:-4], os.path.basename(p[:-4]))
            return self.send(200, buf.getvalue(), "application/zip")
        self.send(404, "not found: %s\n" % path, "text/plain; charset=utf-8")

    # ---- POST: SOAP web service, certify API -----------------------------
    def do_POST(self):
        path = unquote(urlsplit(self.path).path)
        data = self.body()
        if path.lower().startswith("/api/"):
            form = dict(parse_qsl(data.decode("utf-8", "replace"), keep_blank_values=True))
            self.record("POST " + path, form)
            return self.send(200, "False", "text/plain; charset=utf-8")
        if not path.lower().endswith("erpuupdateservice.asmx"):
            return self.send(404, "not found: %s\n" % path, "text/plain; charset=utf-8")
        method, args = "", {}
        try:
            action = (self.headers.get("SOAPAction") or "").strip().strip('"')
            body = ET.fromstring(data).find("{%s}Body" % SOAP_NS)
            call = list(body)[0] if body is not None and len(body) else None
            method = action.rstrip("/").rsplit("/", 1)[-1] if action else ""
            if not method and call is not None:
                method = call.tag.rsplit("}", 1)[-1]
            if call is not None:
                for c in call:
                    nil = c.get("{http://www.w3.org/2001/XMLSchema-instance}nil") == "true"
                    args[c.tag.rsplit("}", 1)[-1]] = None if nil else (c.text or "")
            self.record(method, args)
            result = self.dispatch(method, args)
        except Fault as e:
            return self.fault(str(e))
        except ET.ParseError as e:
            return self.fault("bad SOAP request: %s" % e, "soap:Client")
        inner = "" if result is None else "<%sResult>%s</%sResult>" % (method, result, method)
        xml = '<%sResponse xmlns="%s">%s</%sResponse>' % (method, TNS, inner, method)
        self.send(200, ENVELOPE % xml, "text/xml; charset=utf-8")

    def fault(self, msg, code="soap:Server"):
        xml = ("<soap:Fault><faultcode>%s</faultcode><faultstring>%s</faultstring>"
               "<detail /></soap:Fault>" % (code, escape(msg)))
        self.send(500, ENVELOPE % xml, "text/xml; charset=utf-8")

    def dispatch(self, method, args):
        """Returns the inner XML of <MethodResult>, or None for no result element."""
        if method in LOGGING:
            return None
        if method in ("SetUpdaterLog", "CanMenuInsert"):
            return "true"
        if method in LICENCE:
            raise Fault("%s is a licence call; the update server stand-in refuses it." % method)
        if method in ("GetCustomFileExceptMyCompany", "GetMyFirstApply"):
            name = "CustomFileExceptMyCompany" if method.startswith("GetCustom") else "MyFirstApply"
            p = os.path.join(self.server.root, "service", name + ".txt")
            lines = []
            if os.path.isfile(p):
                with open(p, encoding="utf-8-sig") as f:
                    lines = [l.strip() for l in f if l.strip()]
            return "".join("<string>%s</string>" % escape(l) for l in lines)
        raise Fault("Server did not recognize the value of HTTP Header SOAPAction: %s." % method)


def main():
    here = os.path.dirname(os.path.abspath(__file__))
    ap = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    ap.add_argument("--port", type=int, default=0, help="0 = any free port (default)")
    ap.add_argument("--root", default=os.path.join(here, "www"))
    ap.add_argument("--record", default=None, help="JSON-lines file of calls (default: none)")
    ap.add_argument("--verbose", action="store_true", help="HTTP access log on stderr")
    a = ap.parse_args()
    srv = ThreadingHTTPServer(("127.0.0.1", a.port), Handler)
    srv.daemon_threads = True
    srv.root = os.path.realpath(a.root)
    srv.record = os.path.abspath(a.record) if a.record else None
    srv.verbose = a.verbose
    srv.lock = threading.Lock()
    print("listening on 127.0.0.1:%d" % srv.server_address[1], flush=True)
    try:
        srv.serve_forever()
    except KeyboardInterrupt:
        pass
    finally:
        srv.server_close()


if __name__ == "__main__":
    main()
