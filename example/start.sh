#!/usr/bin/env bash
# Starts the game server stand-in with the sample login script and HTTP folder, then the example
# pointed at it through HTTP_PROXY; its log goes to example/bin/gameserver.log.
set -e
cd "$(dirname "$0")/.."
dotnet build -v q -nologo stubs/GameServer/GameServer.csproj
dotnet build -v q -nologo example/Example.csproj
dotnet stubs/GameServer/bin/Debug/net10.0/GameServer.dll stubs/GameServer/sample/${1:-login}.txt stubs/GameServer/sample/http 17000 17080 > example/bin/gameserver.log &
trap 'kill $!' EXIT
HTTP_PROXY=http://127.0.0.1:17080 dotnet example/bin/Debug/net10.0/Example.dll example/bin/playerdata
