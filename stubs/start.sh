#!/bin/sh
# FC2 ライブの代役 (fc2service.py) を立て、それに向けた設定で FC2Live を起動する。
# 引数はそのまま FC2Live に渡す (1 つ目はコメントログの保存先)。
set -e
cd "$(dirname "$0")/.."
dotnet build src/FC2Live.csproj -v q -nologo
OUT=src/bin/Debug/net48
sed 's#https://live\.fc2\.com#http://127.0.0.1:8080#g' src/App.config > $OUT/FC2Live.exe.config
python3 stubs/fc2service.py 8080 &
SERVICE=$!
trap 'kill $SERVICE' EXIT
if [ -z "$DISPLAY" ]; then
	Xvfb :99 -screen 0 1280x800x24 &
	trap 'kill $SERVICE $!' EXIT
	export DISPLAY=:99
fi
sleep 1
mono $OUT/FC2Live.exe "$@"
