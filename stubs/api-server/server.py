#!/usr/bin/env python3
"""Stand-in for the product's web service (client API and updates), for tests and manual runs.

A small standard-library HTTP server bound to 127.0.0.1, following the contract in the README:
  POST /api/v1/register     always 403: it stands in for the licence server, which refuses.
  POST /api/v1/check        settings from --settings, etag computed from that file, token echoed.
  POST /api/v1/disposition  computed from the URL and the --domains file.
  POST /api/v1/action       appends the request as one JSON line to --actions.
  POST /api/v1/updates      offers the newest kit in --kits; GET /kits/<file> serves its bytes.
check, disposition and action answer only the bearer token given with --token.
"""
import argparse
import hashlib
import json
import os
import re
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
KIT_NAME = re.compile(r"^SecondChanceSetup-(\d+(?:\.\d+)*)\.exe$")


def error_body(status, title, detail):
    return {"errors": [{"code": str(status), "status": str(status), "title": title, "detail": detail}]}


def settings_and_etag(path):
    with open(path, "rb") as f:
        data = f.read()
    return json.loads(data), hashlib.sha1(data).hexdigest()


def lookup(table, host):
    """The entry for the host or its nearest parent domain."""
    parts = host.split(".")
    for i in range(len(parts)):
        name = ".".join(parts[i:])
        if name in table:
            return table[name]
    return "UNKNOWN"


def disposition(args, request):
    url = request.get("url", "")
    parts = urlsplit(url)
    if parts.scheme not in ("http", "https") or not parts.hostname:
        reply = {"url": url, "adminDisposition": "UNKNOWN", "kb4Disposition": "INVALID_URL"}
    else:
        if request.get("unwrapRewriters") and parts.hostname == "www.google.com" and parts.path == "/url":
            target = parse_qs(parts.query).get("q", [""])[0]
            if target:
                url, parts = target, urlsplit(target)
        with open(args.domains) as f:
            domains = json.load(f)
        host = (parts.hostname or "").lower()
        reply = {
            "url": url,
            "adminDisposition": lookup(domains.get("admin", {}), host),
            "kb4Disposition": lookup(domains.get("reputation", {}), host),
            "urlInfo": {"scheme": parts.scheme, "host": host, "path": parts.path, "query": parts.query,
                        "md5": hashlib.md5(url.encode()).hexdigest(),
                        "sha256": hashlib.sha256(url.encode()).hexdigest()},
        }
    settings, etag = settings_and_etag(args.settings)
    if request.get("settingsEtag", "") != etag:
        reply["settings"], reply["settingsEtag"] = settings, etag
    return reply


def newest_kit(folder):
    kits = [(tuple(int(n) for n in m.group(1).split(".")), m.group(1), name)
            for name in (os.listdir(folder) if folder and os.path.isdir(folder) else [])
            for m in [KIT_NAME.match(name)] if m]
    return max(kits) if kits else None


class Handler(BaseHTTPRequestHandler):
    server_version = "ApiServerStandIn/1"

    def send(self, status, body, content_type="application/json"):
        data = body if isinstance(body, bytes) else json.dumps(body).encode()
        self.send_response(status)
        self.send_header("Content-Type", content_type)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def do_GET(self):
        args = self.server.args
        name = os.path.basename(self.path)
        path = os.path.join(args.kits or "", name)
        if self.path.startswith("/kits/") and KIT_NAME.match(name) and os.path.isfile(path):
            with open(path, "rb") as f:
                self.send(200, f.read(), "application/octet-stream")
        else:
            self.send(404, error_body(404, "Not Found", self.path))

    def do_POST(self):
        try:
            self.post()
        except Exception as e:  # a broken settings or domains file is the service's own error
            self.send(500, error_body(500, "Internal Server Error", str(e)))

    def post(self):
        args = self.server.args
        body = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        try:
            request = json.loads(body or b"{}")
        except ValueError:
            return self.send(400, error_body(400, "Bad Request", "body is not JSON"))
        path = self.path.rstrip("/")
        if path == "/api/v1/register":
            return self.send(403, error_body(403, "Forbidden", "license key refused"))
        if path == "/api/v1/updates":
            return self.send(200, self.updates(request))
        if path not in ("/api/v1/check", "/api/v1/disposition", "/api/v1/action"):
            return self.send(404, error_body(404, "Not Found", self.path))
        if not args.token or self.headers.get("Authorization") != "Bearer " + args.token:
            return self.send(401, error_body(401, "Unauthorized", "invalid or missing bearer token"))
        if path == "/api/v1/check":
            settings, etag = settings_and_etag(args.settings)
            self.send(200, {"endpointID": request.get("endpointID", 0), "settings": settings,
                            "settingsEtag": etag, "authToken": {"token": args.token}})
        elif path == "/api/v1/disposition":
            self.send(200, disposition(args, request))
        else:
            with open(args.actions, "a") as f:
                f.write(json.dumps(request) + "\n")
            self.send(200, {})

    def updates(self, request):
        reply = {"identifier": request.get("identifier", ""), "semver": request.get("semver", ""), "available_packages": []}
        kit = newest_kit(self.server.args.kits)
        if kit:
            _, version, name = kit
            with open(os.path.join(self.server.args.kits, name), "rb") as f:
                data = f.read()
            reply["available_packages"].append({
                "name": "SecondChanceSetup", "semver": version, "channel": "", "filename": name, "size": str(len(data)),
                "url": "http://%s/kits/%s" % (self.headers.get("Host"), name),
                "md5": hashlib.md5(data).hexdigest(), "sha256": hashlib.sha256(data).hexdigest()})
        return reply


def main():
    parser = argparse.ArgumentParser(description=__doc__.splitlines()[0])
    parser.add_argument("--port", type=int, required=True)
    parser.add_argument("--token", default="")
    parser.add_argument("--actions", default=os.path.join(HERE, "actions.jsonl"))
    parser.add_argument("--kits", default="")
    parser.add_argument("--settings", default=os.path.join(HERE, "settings.json"))
    parser.add_argument("--domains", default=os.path.join(HERE, "domains.json"))
    args = parser.parse_args()
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    server.args = args
    print("listening on 127.0.0.1:%d" % server.server_address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    main()
