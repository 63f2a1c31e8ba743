#!/usr/bin/env python3
"""Stand-in for the program's download page, for the update check on this machine.

GET /download/ answers the page with the newest release of its data file: last-version,
last-release and last-release-detail, as the program reads them.
Start: python3 stubs/download-page/server.py [PORT] [DATA]   (default 8766 and release.json), then
run the program with INVO26_UPDATE_URL=http://localhost:PORT/download/
"""
import json
import os
import sys
from html import escape
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

DEFAULT = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'release.json')


class Handler(BaseHTTPRequestHandler):
    def do_GET(self):
        if self.path.split('?')[0] != '/download/':
            return self.send_error(404)
        with open(self.server.data_path, encoding='utf-8') as f:
            release = json.load(f)
        items = ''.join(f'<li>{escape(d)}</li>' for d in release['details'])
        page = ('<!DOCTYPE html><html><head><meta charset="utf-8"><title>Tải về</title></head><body>'
                f'<p>Phiên bản mới nhất: <span id="last-version">{escape(release["version"])}</span></p>'
                f'<p>Ngày phát hành: <span id="last-release">{escape(release["date"])}</span></p>'
                f'<ul id="last-release-detail">{items}</ul></body></html>').encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/html; charset=utf-8')
        self.send_header('Content-Length', str(len(page)))
        self.end_headers()
        self.wfile.write(page)

    def log_message(self, *args):
        pass


if __name__ == '__main__':
    server = ThreadingHTTPServer(('localhost', int(sys.argv[1]) if len(sys.argv) > 1 else 8766), Handler)
    server.data_path = sys.argv[2] if len(sys.argv) > 2 and os.path.getsize(sys.argv[2]) > 0 else DEFAULT
    server.serve_forever()
