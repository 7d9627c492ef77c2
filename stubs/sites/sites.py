# Stand-in for the programme-listing web sites the radio guide reads (Yahoo TV listings, Radiko,
# Nikkan Sports TV guide, Mufi, Mufi-club and the 2ch boards): a local HTTP proxy that answers the
# geters' own URLs from the data files beside it. Point a run at it with http_proxy, e.g.
#   python3 stubs/sites/sites.py --port 8080 &
#   http_proxy=http://127.0.0.1:8080 mono Rokuonsan.exe
# It binds 127.0.0.1 only; with --port 0 (the default) the system picks the port. The first line
# on stdout is the proxy address. --data DIR serves the data files of another folder; -v logs requests.
# In the data files, leading lines starting with "#" are dropped, {{Dn:FORMAT}} is the base day
# plus n days in strftime FORMAT (%J: the Japanese weekday), and {{Tn:HHMM}} is the Unix time of
# HH:MM local time on that day. The base day is the date in the request (sdate=, _yyyyMMdd.xml),
# the Radiko listing day (today or tomorrow, turning at 5:00), or today.
import argparse, datetime, os, re, sys, time
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

# (host pattern, path pattern, data file, encoding, content type)
ROUTES = [
    (r"tv\.yahoo\.co\.jp$", r"/listings/", "yahoo.html", "euc_jp", "text/html; charset=EUC-JP"),
    (r"radiko\.jp$", r"/v2/api/program/(today|tomorrow)$", "radiko.xml", "utf-8", "text/xml"),
    (r"tv\.nikkansports\.com$", r"/tv\.php$", "nikkansports.ics", "utf-8", "text/calendar"),
    (r"music\.e-onkyo\.com$", r"/0001/PROGRAM_[^/]+\.js$", "mufi.js", "utf-8", "application/x-javascript"),
    (r"qs1\.mufi-club\.com$", r"/0000/QST_.+_(\d{8})\.xml$", "mufimusic.xml", "utf-8", "text/xml"),
    (r"\.(2ch\.net|bbspink\.com)$", r"/bbsmenu\.html$", "2ch_bbsmenu.html", "shift_jis", "text/html"),
    (r"\.(2ch\.net|bbspink\.com)$", r"/subject\.txt$", "2ch_subject.txt", "shift_jis", "text/plain"),
    (r"\.(2ch\.net|bbspink\.com)$", r"/dat/\d+\.dat$", "2ch_thread.dat", "shift_jis", "text/plain"),
]
WEEKDAYS = "月火水木金土日"


def base_day(url, path_match):
    query = parse_qs(url.query)
    if "sdate" in query:
        return datetime.datetime.strptime(query["sdate"][0], "%Y%m%d").date()
    groups = path_match.groups()
    if groups and re.fullmatch(r"\d{8}", groups[0]):
        return datetime.datetime.strptime(groups[0], "%Y%m%d").date()
    now = datetime.datetime.now()
    if groups and groups[0] in ("today", "tomorrow"):
        # Radiko's listing day runs from 5:00 to 5:00
        return (now - datetime.timedelta(hours=5)).date() + datetime.timedelta(days=groups[0] == "tomorrow")
    return now.date()


def fill(text, day):
    def sub(m):
        d = day + datetime.timedelta(days=int(m.group(2)))
        if m.group(1) == "D":
            return d.strftime(m.group(3).replace("%J", WEEKDAYS[d.weekday()]))
        midnight = time.mktime(d.timetuple())
        return str(int(midnight) + int(m.group(3)[:2]) * 3600 + int(m.group(3)[2:]) * 60)
    return re.sub(r"\{\{([DT])([+-]?\d+):([^}]*)\}\}", sub, text)


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path if "://" in self.path else "http://" + self.headers.get("Host", "") + self.path)
        for host, path, name, encoding, ctype in ROUTES:
            m = re.search(path, url.path)
            if re.search(host, url.hostname or "") and m and os.path.exists(os.path.join(DATA, name)):
                with open(os.path.join(DATA, name), encoding="utf-8") as f:
                    text = re.sub(r"\A(#[^\n]*\n)+", "", f.read())
                body = fill(text, base_day(url, m)).encode(encoding)
                self.send_response(200)
                self.send_header("Content-Type", ctype)
                self.send_header("Content-Length", str(len(body)))
                self.end_headers()
                self.wfile.write(body)
                return
        self.send_error(404)

    def log_message(self, format, *args):
        if VERBOSE:
            sys.stderr.write("%s\n" % (format % args))


if __name__ == "__main__":
    parser = argparse.ArgumentParser()
    parser.add_argument("--port", type=int, default=0)
    parser.add_argument("--data", default=os.path.dirname(os.path.abspath(__file__)))
    parser.add_argument("-v", action="store_true")
    args = parser.parse_args()
    DATA, VERBOSE = args.data, args.v
    server = ThreadingHTTPServer(("127.0.0.1", args.port), Handler)
    print("http://127.0.0.1:%d/" % server.server_address[1], flush=True)
    server.serve_forever()
