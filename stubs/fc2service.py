#!/usr/bin/env python3
"""FC2 ライブの Web サービス (メンバー API と画像) の代役。

ApiUrl?streamid=ID&channel=1&profile=1 に channels.json の配信情報を返し
(無い streamid には status 0)、img/ の画像を返す。/r/X は /X へ転送する。
使い方: python3 fc2service.py [ポート番号 (既定 8080)]
"""
import json, os, sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlparse, parse_qs

HERE = os.path.dirname(os.path.abspath(__file__))
PORT = int(sys.argv[1]) if len(sys.argv) > 1 else 8080
BASE = 'http://127.0.0.1:%d' % PORT


def member_api(query):
	with open(os.path.join(HERE, 'channels.json'), encoding='utf-8') as f:
		channels = json.load(f)
	streamid = query.get('streamid', [''])[0]
	ch = channels.get(streamid)
	if ch is None:
		return {'status': 0}
	image = BASE + ch['image'] if ch['image'] else ''
	return {'status': 1, 'data': {
		'channel_data': {'channelid': streamid, 'title': ch['title'], 'image': image, 'start': ch['start']},
		'profile_data': {'name': ch['name']}}}


class Handler(BaseHTTPRequestHandler):
	def do_GET(self):
		url = urlparse(self.path)
		if url.path.startswith('/r/'):
			self.send_response(302)
			self.send_header('Location', BASE + url.path[2:])
			self.end_headers()
			return
		if url.path.endswith('/api/memberApi.php'):
			body = json.dumps(member_api(parse_qs(url.query)), ensure_ascii=False).encode('utf-8')
			ctype = 'application/json; charset=utf-8'
		else:
			path = os.path.join(HERE, 'img', os.path.basename(url.path))
			if not url.path.startswith('/img/') or not os.path.isfile(path):
				self.send_error(404)
				return
			body = open(path, 'rb').read()
			ctype = 'image/png'
		self.send_response(200)
		self.send_header('Content-Type', ctype)
		self.send_header('Content-Length', str(len(body)))
		self.end_headers()
		if self.command == 'GET':
			self.wfile.write(body)

	do_HEAD = do_GET


if __name__ == '__main__':
	print('FC2 service stand-in on ' + BASE, flush=True)
	ThreadingHTTPServer(('127.0.0.1', PORT), Handler).serve_forever()
