#!/usr/bin/env bash
# Démarre le remplaçant du serveur d'API sur 127.0.0.1 puis l'application sur l'hôte Android
# stand-in, qui lit ses commandes sur l'entrée standard (voir README).
set -euo pipefail
cd "$(dirname "$0")"
PORT="${OBVETEC_PORT:-5080}"
dotnet build OBVETEC.sln -nologo -v q >&2
dotnet stubs/Server/bin/Debug/net10.0/Server.dll --urls "http://127.0.0.1:$PORT" >&2 &
SERVEUR=$!
trap 'kill $SERVEUR 2>/dev/null' EXIT
for _ in $(seq 100); do (exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && break; sleep 0.2; done
OBVETEC_API_URL="http://127.0.0.1:$PORT/" OBVETEC_GEOCODING_URL="http://localhost:$PORT/" \
    dotnet stubs/AndroidHost/bin/Debug/net10.0/AndroidHost.dll
