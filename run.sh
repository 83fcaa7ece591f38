#!/usr/bin/env bash
# Starts the program: the content-server stand-in on the content folder (CONTENT_ROOT, default the
# sample content of stubs/content) and the host in the scene named (default: level 0, PreDownload).
# Type commands on standard input (show, frames N, wait S, click PATH, ..., quit).
set -euo pipefail
cd "$(dirname "$0")"
out=$(dotnet build example/Host.csproj -nologo 2>&1) || { echo "$out" >&2; exit 1; }
export CONTENT_ROOT="${CONTENT_ROOT:-$PWD/stubs/content}"
exec dotnet example/bin/Debug/net10.0/Host.dll "$@"
