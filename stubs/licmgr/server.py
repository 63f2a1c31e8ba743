#!/usr/bin/env python3
"""Stand-in for the maker's licence server (licmgr API v2), for running and testing on this machine.

It always refuses: it lists the plans of its data file (plans.json), and answers verify, register and
activate with a refusal. It grants nothing, ever.
Start: python3 stubs/licmgr/server.py [PORT]   (default 8765), then run the program with
INVO26_LICMGR_URL=http://localhost:PORT/licmgr/api/v2 INVO26_LICMGR_HOST=localhost
"""
import json
import os
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import unquote

PLANS = os.path.join(os.path.dirname(os.path.abspath(__file__)), 'plans.json')
BASE = '/licmgr/api/v2/'


class Handler(BaseHTTPRequestHandler):
    def reply(self, body, status=200):
        data = json.dumps(body, ensure_ascii=False).encode('utf-8')
        self.send_response(status)
        self.send_header('Content-Type', 'application/json; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def method(self):
        if not self.path.startswith(BASE):
            return None, []
        parts = [unquote(p) for p in self.path[len(BASE):].split('/')]
        return parts[0], parts[1:]

    def do_GET(self):
        method, args = self.method()
        if method != 'listPlan':
            return self.reply({'result': 'error', 'msg': 'Không hỗ trợ yêu cầu này.'}, 404)
        with open(PLANS, encoding='utf-8') as f:
            plans = json.load(f).get(args[0] if args else '', [])
        if not plans:
            return self.reply({'result': 'error', 'msg': 'Không tìm thấy sản phẩm.'})
        self.reply({'result': 'success', 'msg': '', 'data': plans})

    def do_POST(self):
        method, _ = self.method()
        length = int(self.headers.get('Content-Length') or 0)
        try:
            json.loads(self.rfile.read(length) or b'{}')
        except ValueError:
            return self.reply({'result': 'error', 'msg': 'Dữ liệu không hợp lệ.'}, 400)
        if method == 'verify':
            return self.reply({'result': 'notRegistered', 'msg': 'Thiết bị chưa đăng ký.'})
        if method == 'register':
            return self.reply({'result': 'error', 'msg': 'Máy chủ giấy phép không nhận đăng ký mới.'})
        if method == 'activate':
            return self.reply({'result': 'error', 'msg': 'Mã khách hàng hoặc mã kích hoạt không đúng.'})
        self.reply({'result': 'error', 'msg': 'Không hỗ trợ yêu cầu này.'}, 404)

    def log_message(self, *args):
        pass


if __name__ == '__main__':
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8765
    ThreadingHTTPServer(('localhost', port), Handler).serve_forever()
