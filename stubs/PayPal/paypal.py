#!/usr/bin/env python3
# Stand-in for PayPal's payment site (https://www.paypal.com/cgi-bin/webscr), for the shop's
# PayPal cart button and its Payment Data Transfer page (PDTHandler.aspx). A cart upload
# (cmd=_cart) becomes an unpaid transaction and shows the buyer the cart and a link back to the
# shop's return address with the transaction id (tx). A PDT request (cmd=_notify-synch) answers
# FAIL for an unpaid transaction. Only a test's own request (cmd=_test-paid&tx=...) marks a
# transaction paid; its PDT answer is then SUCCESS with the cart's fields, one per line.
import argparse
import html
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qsl

transactions = {}  # tx -> (cart fields, paid)


class Handler(BaseHTTPRequestHandler):
    def do_POST(self):
        length = int(self.headers.get('Content-Length') or 0)
        form = dict(parse_qsl(self.rfile.read(length).decode('utf-8'), keep_blank_values=True))
        cmd = form.get('cmd')
        if cmd == '_cart':
            tx = 'TX%d' % (len(transactions) + 1)
            transactions[tx] = (form, False)
            self.answer('text/html', self.cart_page(tx, form))
        elif cmd == '_notify-synch' and form.get('tx') in transactions:
            fields, paid = transactions[form['tx']]
            self.answer('text/plain', 'SUCCESS\n' + ''.join('%s=%s\n' % kv for kv in fields.items()) if paid else 'FAIL\n')
        elif cmd == '_test-paid' and form.get('tx') in transactions:
            transactions[form['tx']] = (transactions[form['tx']][0], True)
            self.answer('text/plain', 'OK\n')
        else:
            self.answer('text/plain', 'FAIL\n')

    @staticmethod
    def cart_page(tx, form):
        rows, total, i = [], 0.0, 1
        while 'item_name_%d' % i in form:
            amount, qty = float(form['amount_%d' % i]), int(form.get('quantity_%d' % i) or 1)
            total += amount * qty
            rows.append('<tr><td>%s</td><td>%d</td><td>%.2f</td></tr>' % (html.escape(form['item_name_%d' % i]), qty, amount))
            i += 1
        back = form.get('return', '')
        back += ('&' if '?' in back else '?') + 'tx=' + tx
        return ('<html><head><title>PayPal stand-in</title></head><body><h2>Payment to %s</h2>'
                '<table>%s</table><p>Total: %.2f</p><p>Transaction %s: unpaid</p>'
                '<p><a href="%s">Return to the shop</a></p></body></html>'
                % (html.escape(form.get('business', '')), ''.join(rows), total, tx, html.escape(back)))

    def answer(self, content_type, text):
        body = text.encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', content_type + '; charset=utf-8')
        self.send_header('Content-Length', str(len(body)))
        self.end_headers()
        self.wfile.write(body)


parser = argparse.ArgumentParser()
parser.add_argument('--port', type=int, default=8090)
ThreadingHTTPServer(('127.0.0.1', parser.parse_args().port), Handler).serve_forever()
