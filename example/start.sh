#!/usr/bin/env bash
# Starts the game server stand-in with the sample login script and HTTP folder and the chat service
# replacement, whose HTTP port is the proxy in front of the game server's; then the example pointed
# at it through HTTP_PROXY. Logs: example/bin/gameserver.log, example/bin/chatserver.log.
# PLAYER=1: the chat example's first player (stubs/ChatServer/sample/player1.txt); PLAYER=2, while
# that run is up: a second player (pid 2002) with its own game server stand-in, on the same chat server.
set -e
cd "$(dirname "$0")/.."
dotnet build -v q -nologo stubs/GameServer/GameServer.csproj
dotnet build -v q -nologo stubs/ChatServer/ChatServer.csproj
dotnet build -v q -nologo example/Example.csproj
if [ "${PLAYER:-1}" = 2 ]; then
    dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll stubs/ChatServer/sample/player2.txt stubs/GameServer/sample/http 17100 17180 > example/bin/gameserver2.log &
    trap 'kill $!' EXIT
    HTTP_PROXY=http://127.0.0.1:17181 dotnet example/bin/Debug/net10.0/Example.dll example/bin/playerdata2
    exit
fi
script=stubs/GameServer/sample/${1:-login}.txt
[ "$PLAYER" = 1 ] && script=stubs/ChatServer/sample/player1.txt
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll $script stubs/GameServer/sample/http 17000 17080 > example/bin/gameserver.log &
game=$!
dotnet stubs/ChatServer/bin/Debug/net10.0/ChatServer.dll 17883 17081=127.0.0.1:17080 17181=127.0.0.1:17180 > example/bin/chatserver.log &
trap "kill $game $!" EXIT
HTTP_PROXY=http://127.0.0.1:17081 dotnet example/bin/Debug/net10.0/Example.dll example/bin/playerdata
