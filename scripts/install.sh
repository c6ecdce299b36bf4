#!/usr/bin/env bash
# Installs from Debian what the build, the tests and the start need. Can run any number of times:
# when everything is there it changes nothing. The .NET SDK (dotnet) is expected on the machine.
set -euo pipefail

PACKAGES=(
    mono-complete libgdiplus          # runs Carnet.exe and the net48 tests; WinForms drawing
    xvfb xauth                        # xvfb-run: a display for WinForms where there is none
    firebird3.0-server                # the database server (its binary is copied as fbserver)
    firebird3.0-utils                 # isql-fb, fbsvcmgr: create databases, check the login
    procps coreutils                  # pgrep, timeout
    ca-certificates python3 git       # NuGet restore over https; ../shared/limits
)

SUDO=()
if [ "$(id -u)" != 0 ]; then SUDO=(sudo); fi

missing=()
for p in "${PACKAGES[@]}"; do
    [ "$(dpkg-query -W -f='${Status}' "$p" 2>/dev/null)" = "install ok installed" ] || missing+=("$p")
done

if [ ${#missing[@]} -gt 0 ]; then
    echo "[install] installing: ${missing[*]}"
    "${SUDO[@]}" env DEBIAN_FRONTEND=noninteractive apt-get update -qq
    "${SUDO[@]}" env DEBIAN_FRONTEND=noninteractive apt-get install -y -qq -o Dpkg::Use-Pty=0 "${missing[@]}" >/dev/null
else
    echo "[install] Debian packages already installed"
fi

# The program talks to its own server copy (bin/fbserver of run/firebird, see scripts/firebird.sh)
# on port 3050, so Debian's own firebird3.0 service must not hold that port.
if [ -d /run/systemd/system ] && systemctl is-enabled -q firebird3.0 2>/dev/null; then
    echo "[install] disabling Debian's firebird3.0 service (port 3050 is for run/firebird/bin/fbserver)"
    "${SUDO[@]}" systemctl disable --now -q firebird3.0 || true
fi
if pgrep -x fbguard >/dev/null || pgrep -x firebird >/dev/null; then
    echo "[install] stopping Debian's firebird3.0 service"
    "${SUDO[@]}" /etc/init.d/firebird3.0 stop >/dev/null || true
    if [ ! -d /run/systemd/system ] && command -v update-rc.d >/dev/null; then
        "${SUDO[@]}" update-rc.d firebird3.0 disable >/dev/null 2>&1 || true
    fi
fi

command -v dotnet >/dev/null || echo "[install] warning: the .NET SDK (dotnet) is not on PATH; the build needs it" >&2
echo "[install] done"
