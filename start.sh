#!/usr/bin/env bash
# Starts the game: the game server stand-in on 127.0.0.1, and the host pointed at it.
# Type the host's commands on standard input (see README).
set -e
cd "$(dirname "$0")"
PORT="${GAME_SERVER_PORT:-8901}"
dotnet build host/Host.csproj -v q -nologo >&2
dotnet build stubs/GameServer/GameServer.csproj -v q -nologo >&2
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$PORT" >&2 &
SERVER=$!
trap 'kill $SERVER 2>/dev/null' EXIT
for i in $(seq 50); do (echo > /dev/tcp/127.0.0.1/"$PORT") 2>/dev/null && break; sleep 0.1; done
GAME_SERVER="${GAME_SERVER-http://127.0.0.1:$PORT}" dotnet host/bin/Debug/net10.0/Host.dll
