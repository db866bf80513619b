#!/usr/bin/env bash
# Builds and starts the program under Mono with the stand-ins of stubs/: starts the stand-in SQL
# Server on 127.0.0.1:14330 unless one is running (its catalogs are kept in src/bin/Debug/net48/data),
# points RDP1000_DEVICES at the sample devices beside the program unless it is set, and runs under
# Xvfb when there is no display.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build GALVEFEN.RDP.slnx
out="$PWD/src/bin/Debug/net48"
if ! (echo > /dev/tcp/127.0.0.1/14330) 2>/dev/null; then
    nohup mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe 14330 "$out/data" src/Schema.sql > "$out/sqlserver.log" 2>&1 &
    for i in $(seq 100); do (echo > /dev/tcp/127.0.0.1/14330) 2>/dev/null && break; sleep 0.2; done
fi
export RDP1000_DEVICES="${RDP1000_DEVICES:-$out/devices}"
export MONO_IOMAP=all
cd "$out"
if [ -z "${DISPLAY:-}" ]; then
    exec xvfb-run -a mono GALVEFEN.RDP.exe
fi
exec mono GALVEFEN.RDP.exe
