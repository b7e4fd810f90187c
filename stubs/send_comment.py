#!/usr/bin/env python3
"""FC2 ライブのプレイヤーの代役: コメントを 1 件、CommentInfo の JSON で FC2Live に送る。

使い方: python3 send_comment.py チャンネルID 名前 コメント [--ng N] [--tip N] [--tip-total N] [--port 8888]
"""
import argparse, hashlib, json, socket, time

p = argparse.ArgumentParser()
p.add_argument('channel')
p.add_argument('username')
p.add_argument('comment')
p.add_argument('--ng', type=int, default=0)
p.add_argument('--tip', type=int, default=0)
p.add_argument('--tip-total', type=int, default=0)
p.add_argument('--port', type=int, default=8888)
a = p.parse_args()

info = {
	'channel': a.channel,
	'username': a.username,
	'comment': a.comment,
	'ng_flg': a.ng,
	'tip': a.tip,
	'tip_total': a.tip_total,
	'userid_hash': hashlib.md5(a.username.encode('utf-8')).hexdigest(),
	'time': str(int(time.time() * 1000)),
}
with socket.create_connection(('127.0.0.1', a.port)) as s:
	s.sendall(json.dumps(info, ensure_ascii=False).encode('utf-8'))
	time.sleep(0.2)
