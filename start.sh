#!/usr/bin/env bash
# The start: builds the game, starts the game-server stand-in on 127.0.0.1 beside it, and runs the
# example player with its proxy set, so no request of the game leaves this machine.
# Usage: bash start.sh [dataFolder] [--offline] [--no-ads]   (commands on standard input, see README.md)
set -e
cd "$(dirname "$0")"
dotnet build Game.sln -v q -nologo >&2
port=${GAME_SERVER_PORT:-8899}
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll "$port" "${GAME_SERVER_ROOT:-stubs/GameServer/root}" >/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
export http_proxy=http://127.0.0.1:$port https_proxy=http://127.0.0.1:$port no_proxy=
dotnet example/bin/Debug/net10.0/Example.dll "$@"
