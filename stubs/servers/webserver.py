#!/usr/bin/env python3
"""Stand-in for the suite maker's web server, on 127.0.0.1 (the CONFIG website settings point here):
- /checkforupdates (the plain check: version= and build= in the query) and the updates web service
  (a POST with UserName/Password): answers with the latest version and build this server holds, and
  whether the version asked about is older;
- /downloadupdate, /downloadupgrade (and any path ending in .zip): the update package, a zip made here: the
  setup program the update wizard runs (Setup.sh) and the update program Check For Updates runs (EOSUpdate.exe);
- /activate: the activation server, which always refuses;
- any other page: a plain placeholder page.
usage: webserver.py [--port 8790] [--latest-version 5.0] [--latest-build 5001]"""
import argparse, io, urllib.parse, zipfile
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

ARGS = None


def version_tuple(version, build):
    parts = [int(p) for p in version.split('.') if p.isdigit()]
    return parts, int(build) if build.isdigit() else 0


def is_older(version, build):
    mine, my_build = version_tuple(version, build)
    latest, latest_build = version_tuple(ARGS.latest_version, ARGS.latest_build)
    return (mine, my_build) < (latest, latest_build)


def update_package():
    """The update: a zip holding the setup program the update wizard runs and the update program Check For Updates
    runs (the names the FILENAME rows 'Upgrade' and 'Update' give)."""
    data = io.BytesIO()
    with zipfile.ZipFile(data, 'w') as z:
        for name in ('Setup.sh', 'EOSUpdate.exe'):
            program = zipfile.ZipInfo(name)
            program.external_attr = 0o755 << 16  # a program: the zip keeps its Unix mode
            z.writestr(program, '#!/bin/sh\necho "Easy Organizer Suite update %s build %s installed"\n'
                       % (ARGS.latest_version, ARGS.latest_build))
        z.writestr('ReadMe.txt', 'Update %s build %s\n' % (ARGS.latest_version, ARGS.latest_build))
    return data.getvalue()


class Handler(BaseHTTPRequestHandler):
    def fields(self):
        url = urllib.parse.urlsplit(self.path)
        query = url.query or (url.path.split('&', 1)[1] if '&' in url.path else '')
        fields = dict(urllib.parse.parse_qsl(query))
        if self.command == 'POST':
            length = int(self.headers.get('Content-Length') or 0)
            fields.update(urllib.parse.parse_qsl(self.rfile.read(length).decode('utf-8', 'replace')))
        return url.path.split('&', 1)[0].rstrip('?').lower(), fields

    def reply(self, body, content_type='text/plain; charset=utf-8'):
        if isinstance(body, str):
            body = body.encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', content_type)
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)

    def handle_request(self):
        path, fields = self.fields()
        if path.startswith('/checkforupdates') or path.startswith('/checkforupgrade'):
            version, build = fields.get('version', ''), fields.get('build', '')
            needed = '1' if (version and is_older(version, build)) else '0'
            self.reply('<?xml version="1.0"?><response><error><errorcode>0</errorcode><errormessage></errormessage></error>'
                       '<updates><updateneeded>%s</updateneeded><updateallowed>%s</updateallowed>'
                       '<latestbuilddate>2026-12-01</latestbuilddate><latestversion>%s</latestversion>'
                       '<latestbuild>%s</latestbuild></updates></response>'
                       % (needed, needed, ARGS.latest_version, ARGS.latest_build), 'text/xml')
        elif path.startswith('/downloadupdate') or path.startswith('/downloadupgrade') or path.endswith('.zip'):
            self.reply(update_package(), 'application/zip')
        elif path.startswith('/activate'):
            self.reply('Activated=false\nErrorCode=1\nErrorMessage=The activation server does not activate keys.\n'
                       'NumberAllowed=0\nComputerNames=\nActivationDates=\n')
        else:
            self.reply('<html><body><h1>Easy Organizer Suite</h1><p>%s</p></body></html>' % path, 'text/html')

    def do_GET(self):
        self.handle_request()

    def do_POST(self):
        self.handle_request()

    def log_message(self, format, *args):
        pass


def main():
    global ARGS
    parser = argparse.ArgumentParser()
    parser.add_argument('--port', type=int, default=8790)
    parser.add_argument('--latest-version', default='5.0')
    parser.add_argument('--latest-build', default='5000')
    ARGS = parser.parse_args()
    ThreadingHTTPServer(('127.0.0.1', ARGS.port), Handler).serve_forever()


if __name__ == '__main__':
    main()
