#!/usr/bin/env python3
"""Stand-in for the e-invoice service, for running and testing on this machine.

SOAP 1.1 over HTTPS at /publishservice.asmx: ImportInvByPattern checks both accounts against
data.json (ERR:1), parses the batch (ERR:3), checks the pattern and serial (ERR:20), refuses a key it
already issued (ERR:13), else numbers each invoice in turn and answers OK:pattern;serial-key_no,...
What it issued is kept in STATE (a JSON file) across restarts.
The portal, /portalservice.asmx, serves what was issued to the web-service account:
listInvFromNoToNo answers the list of invToken (pattern;serial;no) in a range, and getInvViewNoPay
an invoice's view as XHTML; a wrong web-service account gets ERR:1 from the list and nothing else.
Start: stubs/invoice-service/start [PORT] [STATE]  (makes and trusts the localhost certificate first).
"""
import json
import os
import ssl
import sys
import threading
import xml.etree.ElementTree as ET
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from xml.sax.saxutils import escape

HERE = os.path.dirname(os.path.abspath(__file__))
DATA = os.path.join(HERE, 'data.json')
CERT = os.path.join(HERE, '.cert', 'localhost.pem')
KEY = os.path.join(HERE, '.cert', 'localhost.key')
lock = threading.Lock()


def load(path, default):
    try:
        with open(path, encoding='utf-8') as f:
            return json.load(f)
    except (OSError, ValueError):
        return default


def local(tag):
    return tag.rsplit('}', 1)[-1]


def soap_args(body):
    """The operation's element in the SOAP body and its children by local name."""
    envelope = ET.fromstring(body)
    op = next(iter(next(e for e in envelope if local(e.tag) == 'Body')))
    return local(op.tag), {local(c.tag): (c.text or '') for c in op}


def soap_reply(op, result):
    return ('<?xml version="1.0" encoding="utf-8"?><soap:Envelope xmlns:soap="http://schemas.xmlsoap.org/soap/envelope/">'
            f'<soap:Body><{op}Response xmlns="http://tempuri.org/"><{op}Result>{escape(result)}</{op}Result>'
            f'</{op}Response></soap:Body></soap:Envelope>')


def account_of(accounts, args):
    return next((a for a in accounts if a['account'] == args.get('Account') and a['password'] == args.get('ACpass')
                 and a['wsUsername'] == args.get('username') and a['wsPassword'] == args.get('password')), None)


def import_inv(state, args):
    account = account_of(load(DATA, {'accounts': []})['accounts'], args)
    if account is None:
        return 'ERR:1'
    try:
        invs = [(i.findtext('key') or '', i.find('Invoice')) for i in ET.fromstring(args.get('xmlInvData', '')).iter('Inv')]
    except ET.ParseError:
        return 'ERR:3'
    if not invs or any(not key or inv is None for key, inv in invs):
        return 'ERR:3'
    pattern, serial = args.get('pattern', ''), args.get('serial', '')
    if {'pattern': pattern, 'serial': serial} not in account['series']:
        return 'ERR:20'
    keys = [key for key, _ in invs]
    if len(set(keys)) < len(keys) or any(i['key'] in keys for i in state['issued']):
        return 'ERR:13'
    issued = []
    for key, inv in invs:
        no = 1 + max((i['no'] for i in state['issued'] if (i['pattern'], i['serial']) == (pattern, serial)), default=0)
        state['issued'].append({'taxCode': account['taxCode'], 'pattern': pattern, 'serial': serial, 'no': no, 'key': key,
                                'invoice': ET.tostring(inv, encoding='unicode')})
        issued.append(f'{key}_{no}')
    return f'OK:{pattern};{serial}-' + ','.join(issued)


def ws_account(args):
    return next((a for a in load(DATA, {'accounts': []})['accounts']
                 if a['wsUsername'] == args.get('userName') and a['wsPassword'] == args.get('userPass')), None)


def list_inv(state, args):
    account = ws_account(args)
    if account is None:
        return 'ERR:1'
    try:
        low, high = int(args.get('invFromNo', '')), int(args.get('invToNo', ''))
    except ValueError:
        return 'ERR:3'
    found = sorted((i for i in state['issued'] if i['taxCode'] == account['taxCode'] and i['pattern'] == args.get('invPattern')
                    and i['serial'] == args.get('invSerial') and low <= i['no'] <= high), key=lambda i: i['no'])
    return '<Data>' + ''.join(f'<Item><index>{n}</index><invToken>{escape(i["pattern"])};{escape(i["serial"])};{i["no"]}</invToken>'
                              f'<fkey>{escape(i["key"])}</fkey></Item>' for n, i in enumerate(found, 1)) + '</Data>'


def view_inv(state, args):
    account = ws_account(args)
    token = args.get('invToken', '').split(';')
    inv = next((i for i in state['issued'] if account and i['taxCode'] == account['taxCode']
                and [i['pattern'], i['serial'], str(i['no'])] == token), None)
    if inv is None:
        return ''
    x = ET.fromstring(inv['invoice'])
    rows = ''.join(f'<tr><td>{n}</td><td>{escape(p.findtext("ProdName") or "")}</td><td>{escape(p.findtext("ProdUnit") or "")}</td>'
                   f'<td>{p.findtext("ProdQuantity")}</td><td>{p.findtext("ProdPrice")}</td><td>{p.findtext("VATRate")}</td>'
                   f'<td>{p.findtext("Amount")}</td></tr>' for n, p in enumerate(x.iter('Product'), 1))
    return ('<!DOCTYPE html><html xmlns="http://www.w3.org/1999/xhtml"><head><meta charset="utf-8"/>'
            f'<title>{escape(inv["serial"])} {inv["no"]}</title></head><body>'
            f'<h1>HÓA ĐƠN GIÁ TRỊ GIA TĂNG</h1><p>Mẫu số: {escape(inv["pattern"])} - Ký hiệu: {escape(inv["serial"])} - Số: {inv["no"]}</p>'
            f'<p>Người mua: {escape(x.findtext("Buyer") or "")}</p><p>Địa chỉ: {escape(x.findtext("CusAddress") or "")}</p>'
            '<table border="1"><tr><th>STT</th><th>Tên hàng</th><th>ĐVT</th><th>Số lượng</th><th>Đơn giá</th><th>Thuế suất</th><th>Thành tiền</th></tr>'
            f'{rows}</table><p>Tổng cộng: {x.findtext("Amount")}</p><p>Bằng chữ: {escape(x.findtext("AmountInWords") or "")}</p>'
            '</body></html>')


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        body = self.rfile.read(int(self.headers.get('Content-Length') or 0))
        path = self.path.split('?')[0]
        try:
            op, args = soap_args(body)
        except (ET.ParseError, StopIteration):
            return self.send_error(400)
        if path == '/publishservice.asmx' and op == 'ImportInvByPattern':
            with lock:
                state = load(self.server.state_path, {'issued': []})
                result = import_inv(state, args)
                with open(self.server.state_path, 'w', encoding='utf-8') as f:
                    json.dump(state, f, ensure_ascii=False)
            return self.reply(soap_reply(op, result))
        portal = {'listInvFromNoToNo': list_inv, 'getInvViewNoPay': view_inv}
        if path == '/portalservice.asmx' and op in portal:
            with lock:
                state = load(self.server.state_path, {'issued': []})
            return self.reply(soap_reply(op, portal[op](state, args)))
        self.send_error(404)

    def reply(self, text):
        data = text.encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/xml; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)

    def log_message(self, *args):
        pass


if __name__ == '__main__':
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 8443
    server = ThreadingHTTPServer(('localhost', port), Handler)
    server.state_path = sys.argv[2] if len(sys.argv) > 2 else os.path.join(HERE, 'issued.json')
    context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
    context.load_cert_chain(CERT, KEY)
    server.socket = context.wrap_socket(server.socket, server_side=True)
    server.serve_forever()
