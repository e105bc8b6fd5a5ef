#!/usr/bin/env python3
"""Stand-in for the two outside web services ConfigDeployIIS talks to, written from its callers:
- the ServiceTools configuration web service (/ServiceTools.asmx, SOAP 1.1, namespace
  http://tempuri.org/): GetAllGlobalConfig, GetAllGlobalConfigMachine, GetAllGlobalConfigBtIdClient,
  GetDeployXmlByClientProcutVersion;
- the SyraZoDownloader web service (/Service1.asmx): GetUrlZipPatchBinariesPreRelease;
- the package repositories the download dialog browses (WEB_REP_SVN = /repo/svn/,
  WEB_REP_PREREL = /repo/prerel/), as IIS directory browsing shows them.
Answers come from the files in the data folder: GlobalConfig.xml (placeholders {MACHINE}, {ROOT},
{BASE} filled from the arguments), deploy/<client id>/<product>/<deploy version>.xml ({ROOT} filled), and
repos/<repo>/<product>/<version>/<patch>/<name>.zip/ (a folder, zipped when the .zip is requested).
Usage: python3 services.py [--port 8090] [--data DIR] [--root /tmp/cdi] [--machine NAME]
"""
import argparse, html, io, os, socket, urllib.parse, zipfile
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

SOAP = "http://schemas.xmlsoap.org/soap/envelope/"
TNS = "http://tempuri.org/"
KEY = "<ENCRYPTION_KEY>"


def asc(c):  # Strings.Asc: code-page-1252 byte, '?' for characters outside it
    try:
        return c.encode("cp1252")[0]
    except UnicodeEncodeError:
        return ord(c) if ord(c) < 256 else ord("?")


def chr1252(b):  # Strings.Chr: the five bytes cp1252 leaves undefined map to U+0081 etc.
    try:
        return bytes([b]).decode("cp1252")
    except UnicodeDecodeError:
        return chr(b)


def encrypt(text):
    """Inverse of EncryptClass.EncryptString(KEY, text, "DECRYPT"): key positions 1..len-1 cycle."""
    out, pos = [], 0
    for c in text:
        pos = 1 if pos + 1 >= len(KEY) else pos + 1
        t = asc(c) + asc(KEY[pos - 1])
        out.append(chr1252(t - 255 if t > 255 else t))
    return "".join(out)


def html_encode(s):  # as HttpUtility.HtmlEncode, undone by EncryptClass.DencodeHtml
    rep = {"<": "&lt;", ">": "&gt;", '"': "&quot;", "&": "&amp;", "'": "&#39;"}
    return "".join(rep.get(c) or ("&#%d;" % ord(c) if 160 <= ord(c) < 256 else c) for c in s)


class Handler(BaseHTTPRequestHandler):
    protocol_version = "HTTP/1.1"

    def send(self, code, body, ctype):
        data = body.encode("utf-8") if isinstance(body, str) else body
        self.send_response(code)
        self.send_header("Content-Type", ctype)
        self.send_header("Content-Length", str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def global_config(self):
        with open(os.path.join(A.data, "GlobalConfig.xml"), encoding="utf-8") as f:
            text = f.read()
        for k, v in (("{MACHINE}", A.machine), ("{ROOT}", A.root), ("{BASE}", A.base)):
            text = text.replace(k, html.escape(v))
        return ET.fromstring(text)

    def reply(self, root):  # the callers' format: XML, encrypted, HTML-encoded; "" when nothing
        return html_encode(encrypt(ET.tostring(root, encoding="unicode"))) if root is not None else ""

    # ---- ServiceTools ----
    def GetAllGlobalConfig(self, a):
        return self.reply(self.global_config())

    def GetAllGlobalConfigMachine(self, a):  # the machines and their clients, for the client list
        g = self.global_config()
        g.remove(g.find("ClientConfigs"))
        return self.reply(g)

    def GetAllGlobalConfigBtIdClient(self, a):  # that client's environments and configs only
        g = self.global_config()
        client = next((c for c in g.iter("Client") if c.find("Environments") is not None
                       and c.findtext("id") == a.get("clientId", "").strip()), None)
        if client is None:
            return self.reply(None)
        out = ET.Element("GlobalConfig")
        ET.SubElement(out, "ClientConfigs").append(client)
        return self.reply(out)

    def GetDeployXmlByClientProcutVersion(self, a):  # XmlNode: the stored Installer document
        parts = [a.get(k, "") for k in ("clientId", "product", "deployVersion")]
        path = os.path.join(A.data, "deploy", *parts[:2], parts[2] + ".xml")
        if not os.path.isfile(path):
            return None
        with open(path, encoding="utf-8") as f:  # {ROOT} as in the global config (V2's IIS InstalationFolder)
            return ET.fromstring(f.read().replace("{ROOT}", html.escape(A.root)))

    # ---- SyraZoDownloader (Service1) ----
    def GetUrlZipPatchBinariesPreRelease(self, a):
        m = a.get("machineName", "").upper()  # only for a machine of the global config, matched as the program does
        if not m or not any(m in x.findtext("name", "").upper() for x in self.global_config().iter("Machine")):
            return ""
        rel = "/".join(a.get(k, "") for k in ("product", "version", "patch"))
        folder = repo_path("prerel/" + rel)
        zips = sorted(n for n in os.listdir(folder) if n.lower().endswith(".zip")) if os.path.isdir(folder) else []
        return "%s/repo/prerel/%s/%s" % (A.base, urllib.parse.quote(rel), urllib.parse.quote(zips[0])) if zips else ""

    def do_POST(self):
        body = self.rfile.read(int(self.headers.get("Content-Length", 0)))
        op = ET.fromstring(body).find("{%s}Body" % SOAP)[0]
        name = op.tag.split("}")[-1]
        result = getattr(self, name)({c.tag.split("}")[-1]: c.text or "" for c in op})
        if result is None or isinstance(result, str):
            inner = html.escape(result, quote=False) if result else ""
        else:
            inner = ET.tostring(result, encoding="unicode")
        self.send(200, '<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="%s"><soap:Body>'
                       '<m:%sResponse xmlns:m="%s"><m:%sResult>%s</m:%sResult></m:%sResponse></soap:Body></soap:Envelope>'
                  % (SOAP, name, TNS, name, inner, name, name), "text/xml; charset=utf-8")

    # ---- GET: service pages (the callers' check that a service answers) and the repositories ----
    def do_GET(self):
        path = urllib.parse.urlsplit(self.path).path
        if path.lower().endswith(".asmx"):
            return self.send(200, "<html><body>%s</body></html>" % path[1:], "text/html")
        fs = repo_path(path[len("/repo"):]) if path.startswith("/repo/") else ""
        if os.path.isdir(fs) and fs.lower().endswith(".zip"):
            return self.send(200, zip_folder(fs), "application/x-zip-compressed")
        if os.path.isdir(fs):
            return self.send(200, listing(path.rstrip("/") + "/", fs), "text/html; charset=utf-8")
        self.send(404, "<html><body>404 - File or directory not found.</body></html>", "text/html")


def repo_path(rel):
    return os.path.join(A.data, "repos", urllib.parse.unquote(rel).strip("/"))


def zip_folder(folder):
    buf = io.BytesIO()
    with zipfile.ZipFile(buf, "w", zipfile.ZIP_DEFLATED) as z:
        for d, _, files in sorted(os.walk(folder)):
            for n in sorted(files):
                z.write(os.path.join(d, n), os.path.relpath(os.path.join(d, n), folder).replace(os.sep, "/"))
    return buf.getvalue()


def listing(url, folder):  # IIS directory browsing: absolute links, folders (not the .zip ones) end in '/'
    rows = ['<A HREF="%s%s%s">%s</A><br>' % (url, urllib.parse.quote(n), "" if n.lower().endswith(".zip") else "/", html.escape(n))
            for n in sorted(os.listdir(folder))]
    return "<html><body><pre>%s</pre></body></html>" % "".join(rows)


if __name__ == "__main__":
    ap = argparse.ArgumentParser(description="ServiceTools / SyraZoDownloader stand-in")
    ap.add_argument("--port", type=int, default=8090)
    ap.add_argument("--data", default=os.path.join(os.path.dirname(os.path.abspath(__file__)), "data"))
    ap.add_argument("--root", default="/tmp/cdi", help="fills {ROOT} (install folders) in GlobalConfig.xml")
    ap.add_argument("--machine", default=socket.gethostname(), help="fills {MACHINE} in GlobalConfig.xml")
    A = ap.parse_args()
    A.base = "http://127.0.0.1:%d" % A.port
    server = ThreadingHTTPServer(("127.0.0.1", A.port), Handler)
    print("listening on %s (data %s, machine %s, root %s)" % (A.base, A.data, A.machine, A.root), flush=True)
    server.serve_forever()
