#!/usr/bin/env bash
# The start: bash scripts/start.sh
# Builds the program, starts Firebird (run/firebird/bin/fbserver) when no fbserver runs, writes
# DefaultInstance into Mono's registry, creates the database beside the executable when absent
# (with the literal-backslash name the connection string resolves to), and runs Carnet.exe.
set -euo pipefail
cd "$(dirname "${BASH_SOURCE[0]}")/.."
REPO=$(pwd)
export CARNET_REPO=$REPO
# shellcheck source=scripts/firebird.sh
. scripts/firebird.sh

export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 DOTNET_SKIP_FIRST_TIME_EXPERIENCE=1

dotnet build "$REPO/src/Carnet.csproj" -nologo -v quiet
EXE_DIR=$REPO/src/bin/Debug/net48
[ -f "$EXE_DIR/Carnet.exe" ] || { echo "[start] error: $EXE_DIR/Carnet.exe was not built" >&2; exit 1; }

fb_start

DB=$EXE_DIR/Data/DBCARNET.FDB
if [ ! -f "$DB" ]; then
    fb_create_db "$DB" "$REPO/src/Data/DBCARNET.sql"
fi
# FrmStarter's connection string names "<exe folder>\Data\DBCARNET.FDB"; Firebird on Linux reads
# it as the file "net48\Data\DBCARNET.FDB" in src/bin/Debug/, a symlink to the database.
fb_link_literal "$EXE_DIR"

export MONO_REGISTRY_PATH=$REPO/run/registry
fb_write_registry "$MONO_REGISTRY_PATH" "$FB_INSTANCE/"
export MONO_IOMAP=all

if [ -n "${DISPLAY:-}" ]; then
    exec mono "$EXE_DIR/Carnet.exe" "$@"
else
    exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "$EXE_DIR/Carnet.exe" "$@"
fi
