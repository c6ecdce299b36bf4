#!/usr/bin/env bash
# The one command that builds and runs every test: bash scripts/test.sh [extra dotnet test args]
# It installs nothing (scripts/install.sh does). It starts Firebird (run/firebird/bin/fbserver)
# when no fbserver runs, makes a fresh test database run/test/DBCARNET.FDB from
# src/Data/DBCARNET.sql, and runs the xunit project under Mono and a virtual display.
set -euo pipefail
cd "$(dirname "${BASH_SOURCE[0]}")/.."
REPO=$(pwd)
export CARNET_REPO=$REPO
# shellcheck source=scripts/firebird.sh
. scripts/firebird.sh

export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1 DOTNET_SKIP_FIRST_TIME_EXPERIENCE=1

fb_start

TEST_DIR=$REPO/run/test
rm -rf "$TEST_DIR"
mkdir -p "$TEST_DIR"
fb_create_db "$TEST_DIR/DBCARNET.FDB" "$REPO/src/Data/DBCARNET.sql"
fb_create_db "$TEST_DIR/CLEAN.FDB" "$REPO/src/Data/DBCARNET.sql"

# What the tests get.
export CARNET_TEST_DB=$TEST_DIR/DBCARNET.FDB        # fresh database (server localhost, SYSDBA)
export CARNET_CLEAN_DB=$TEST_DIR/CLEAN.FDB         # another, which Full clean DB empties
export MONO_REGISTRY_PATH=$TEST_DIR/registry       # Mono machine registry with DefaultInstance
fb_write_registry "$MONO_REGISTRY_PATH" "$FB_INSTANCE/"
export MONO_IOMAP=all                              # Windows paths (\, case) as the code writes them

# The forms read their report templates from the running program's folder
# (Application.ExecutablePath\Templates); under dotnet test that is the SDK's net48 test host.
DOTNET_DIR=$(dirname "$(readlink -f "$(command -v dotnet)")")
find "$DOTNET_DIR/sdk" -name testhost.net48.exe -printf '%h\n' 2>/dev/null | while read -r host; do
    ln -sfn "$REPO/src/Data/Templates" "$host/Templates"
done

rc=0
xvfb-run -a -s "-screen 0 1280x1024x24" \
    dotnet test "$REPO/tests/Carnet.Tests.csproj" --logger "console;verbosity=normal" "$@" || rc=$?
exit "$rc"
