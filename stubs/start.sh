#!/usr/bin/env bash
# Starts the program with its stand-ins on this machine: the SugarSync stand-in on 127.0.0.1,
# then the program under Mono (under xvfb-run when no display is given).
set -eu
cd "$(dirname "$0")/.."

port=${SUGARSYNC_PORT:-8808}
dotnet build -v q src/PCBackupNavi/PCBackupNavi.csproj
dotnet build -v q stubs/SugarSyncServer/SugarSyncServer.csproj

mkdir -p "$HOME/.pcbn-sugarsync" "$HOME/.pcbn-onedrive"
mono stubs/SugarSyncServer/bin/Debug/net48/SugarSyncServer.exe --port "$port" --data "$HOME/.pcbn-sugarsync" &
server=$!
trap 'kill $server 2>/dev/null' EXIT

export LANG=ja_JP.UTF-8 MONO_IOMAP=all
export SUGARSYNC_API_URL="http://127.0.0.1:$port"
export ONEDRIVE_STUB_DIR="$HOME/.pcbn-onedrive"
exe=src/PCBackupNavi/bin/Debug/net48/PCBackupNavi.exe
if [ -z "${DISPLAY:-}" ]; then
    xvfb-run -a mono "$exe"
else
    mono "$exe"
fi
