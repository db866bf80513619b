#!/usr/bin/env bash
# Builds everything and runs the tests: starts the stand-in SQL Server on the tests' own port
# (14331) and a new data folder, gives the tests a home folder of their own (Mono keeps the
# registry there), and runs them under Xvfb. Exits non-zero when a test fails.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build GALVEFEN.RDP.slnx
work=$(mktemp -d)
mono stubs/SqlServer/bin/Debug/net48/SqlServer.exe 14331 "$work/data" src/Schema.sql > "$work/sqlserver.log" 2>&1 &
sql=$!
trap 'kill $sql 2>/dev/null || true; rm -rf "$work"' EXIT
for i in $(seq 100); do (echo > /dev/tcp/127.0.0.1/14331) 2>/dev/null && break; sleep 0.2; done
mkdir -p "$work/home"
DOTNET_CLI_HOME="$HOME" HOME="$work/home" xvfb-run -a dotnet test GALVEFEN.RDP.slnx --no-build
