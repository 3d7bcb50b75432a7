#!/bin/sh
# Starts 003 YoutubeAPIWrapper.exe <refresh token> under Mono against its stand-ins: the video service
# (VideoServiceServer with videoservice.json) and the main program's window (User32Stub, built here with gcc),
# which prints the WM_COPYDATA it receives. Usage: stubs/run-youtube.sh streamer-refresh-token
set -e
cd "$(dirname "$0")/.."
dotnet build -nologo -v q YoutubeAPIWrapper/YoutubeAPIWrapper.csproj >/dev/null
dotnet build -nologo -v q stubs/VideoServiceServer/VideoServiceServer.csproj >/dev/null
run=$(mktemp -d)
cp YoutubeAPIWrapper/bin/Debug/net48/*.dll YoutubeAPIWrapper/bin/Debug/net48/YoutubeAPIWrapper.exe "$run"
gcc -shared -fPIC -o "$run/libuser32stub.so" stubs/User32Stub/user32stub.c
mono stubs/VideoServiceServer/bin/Debug/net48/VideoServiceServer.exe stubs/VideoServiceServer/videoservice.json >"$run/server.log" &
server=$!
trap 'kill $server; rm -rf "$run"' EXIT
while [ ! -s "$run/server.log" ]; do sleep 0.2; done
url=$(head -n 1 "$run/server.log")
sed "s|@URL@|$url|g" stubs/User32Stub/YoutubeAPIWrapper.exe.config.in >"$run/YoutubeAPIWrapper.exe.config"
mono "$run/YoutubeAPIWrapper.exe" "$@"
echo "video service stand-in ($url) saw:" && tail -n +2 "$run/server.log"
