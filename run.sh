#!/usr/bin/env bash
# Starts the game server stand-in on loopback, then the game, which reads typed commands from
# standard input (see README.md). GAME_SERVER_URL chooses the server's address.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build FishGame.slnx -v q -nologo >/dev/null
export GAME_SERVER_URL="${GAME_SERVER_URL:-http://127.0.0.1:5080}"
dotnet stubs/Backend/bin/Debug/net10.0/Backend.dll --urls "$GAME_SERVER_URL" >/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
hostport="${GAME_SERVER_URL#*://}"
for _ in $(seq 50); do
  (exec 3<>"/dev/tcp/${hostport%%:*}/${hostport##*:}") 2>/dev/null && break
  sleep 0.1
done
dotnet example/bin/Debug/net10.0/Example.dll
