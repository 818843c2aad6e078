#!/usr/bin/env python3
"""Stand-in for the game network's web servers and the update server (not the real service).

Answers on 127.0.0.1:80 for www.gamenet.example, game.realmtwo.example,
game.realmthree.example and updates.example (a hosts line points them here):
- /c/...?req=...  the announcement and log-in service, computed from the
  request's ac, pw and g over the accounts and games in gamenet_data.json;
- any other path  a static file from www/ beside this file (the update server).
"""
import json
import os
import sys
from functools import partial
from http.server import SimpleHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

HERE = os.path.dirname(os.path.abspath(__file__))
with open(os.path.join(HERE, 'gamenet_data.json'), encoding='utf-8') as f:
    DATA = json.load(f)


def find_account(query):
    """The account's entry for game g, or the error word the service answers."""
    name = query.get('ac', [''])[0].strip().upper()
    account = next((a for a in DATA['accounts'] if a['name'].upper() == name), None)
    if account is None or query.get('g', [''])[0] not in account['games']:
        return None, 'NO ACCOUNT'
    if query.get('pw', [''])[0].strip() != account['password']:
        return None, 'AUTH FAILURE'
    return account['games'][query['g'][0]], None


def answer(query):
    req = query.get('req', [''])[0]
    announcements = DATA['announcements']
    if req in announcements:
        return announcements[req]
    if req in ('hostname', 'port'):
        return str(DATA['games'].get(query.get('g', [''])[0], {}).get(req, ''))
    entry, error = find_account(query)
    if error:
        return error
    if req == 'status':
        return str(entry['status'])
    if req == 'qua':
        return '%d/%d' % (len(entry['characters']), entry['max_slots'])
    if req == 'char':
        return '\r\n'.join(entry['characters'])
    return None


class Handler(SimpleHTTPRequestHandler):
    def do_GET(self):
        url = urlsplit(self.path)
        if not url.path.startswith('/c/'):
            return super().do_GET()
        body = answer(parse_qs(url.query))
        if body is None:
            return self.send_error(404)
        data = body.encode('utf-8')
        self.send_response(200)
        self.send_header('Content-Type', 'text/plain; charset=utf-8')
        self.send_header('Content-Length', str(len(data)))
        self.end_headers()
        self.wfile.write(data)


if __name__ == '__main__':
    port = int(sys.argv[1]) if len(sys.argv) > 1 else 80
    handler = partial(Handler, directory=os.path.join(HERE, 'www'))
    ThreadingHTTPServer(('127.0.0.1', port), handler).serve_forever()
