# shellcheck shell=bash
# Firebird for the program and the tests: a function library, sourced by start.sh and test.sh.
# It installs nothing (scripts/install.sh does).
#
# The "instance folder" run/firebird/ is a Firebird root of its own, the Linux stand-in for the
# Windows instance the program finds through the registry value DefaultInstance:
#   bin/fbserver      a copy of the server binary of Debian's firebird3.0-server. Mono names a
#                     process after its executable, so it shows as "fbserver", the name
#                     FrmStarter looks for.
#   firebird.conf     this instance's settings (port 3050 on 127.0.0.1, its security database)
#   databases.conf, plugins.conf, firebird.msg
#   security3.fdb     its security database: SYSDBA with the password FrmStarter names
#   lock/ tmp/        lock and temporary files
#   fbserver.log      the server's output; Firebird's own log stays /var/log/firebird/firebird3.0.log
# The server runs as the user who runs the scripts (root on CI) and is left running.

CARNET_REPO=${CARNET_REPO:-$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)}
FB_INSTANCE=$CARNET_REPO/run/firebird
FB_PORT=3050
FB_USER=SYSDBA
# The password is the one FrmStarter's connection string names.
FB_PASSWORD=$(sed -n 's/.*Password=\([^;"]*\);.*/\1/p' "$CARNET_REPO/src/Forms/FrmStarter.cs" 2>/dev/null | head -n1 || true)
FB_PASSWORD=${FB_PASSWORD:-YOUR_DB_PASSWORD}

fb_log() { echo "[firebird] $*" >&2; }
fb_die() { echo "[firebird] error: $*" >&2; return 1; }

# SQL string literal body: ' doubled.
fb_sql_quote() { printf '%s' "${1//\'/\'\'}"; }

# The server binary that Debian's firebird3.0-server installs (/usr/sbin/firebird).
fb_server_binary() {
    local b
    b=$(dpkg -L firebird3.0-server 2>/dev/null | grep -E '/s?bin/firebird$' | head -n1 || true)
    [ -n "$b" ] || b=/usr/sbin/firebird
    [ -x "$b" ] || { fb_die "no Firebird server binary (run scripts/install.sh)"; return 1; }
    echo "$b"
}

# Runs a command with this instance as the Firebird root (server, or isql in embedded mode).
fb_env() {
    FIREBIRD=$FB_INSTANCE FIREBIRD_LOCK=$FB_INSTANCE/lock FIREBIRD_TMP=$FB_INSTANCE/tmp "$@"
}

fb_port_open() {
    timeout 2 bash -c "exec 3<>/dev/tcp/127.0.0.1/$FB_PORT" 2>/dev/null
}

fb_pid() { pgrep -x fbserver | head -n1 || true; }

# SYSDBA can log in to the running server with the password.
fb_login_ok() {
    fbsvcmgr "localhost/$FB_PORT:service_mgr" -user "$FB_USER" -password "$FB_PASSWORD" \
        -info_server_version >/dev/null 2>&1
}

fb_prepare_instance() {
    local bin sys f
    bin=$(fb_server_binary) || return 1
    mkdir -p "$FB_INSTANCE/bin" "$FB_INSTANCE/lock" "$FB_INSTANCE/tmp" || return 1
    if ! cmp -s "$bin" "$FB_INSTANCE/bin/fbserver"; then
        # Copy then rename, so a running copy is not overwritten in place.
        cp "$bin" "$FB_INSTANCE/bin/fbserver.new" && mv -f "$FB_INSTANCE/bin/fbserver.new" "$FB_INSTANCE/bin/fbserver" || return 1
    fi
    cat > "$FB_INSTANCE/firebird.conf" <<CONF
# Written by scripts/firebird.sh. Everything not set here keeps Firebird's default.
RemoteServicePort = $FB_PORT
RemoteBindAddress = 127.0.0.1
SecurityDatabase = $FB_INSTANCE/security3.fdb
TempDirectories = $FB_INSTANCE/tmp
UdfAccess = None
CONF
    cat > "$FB_INSTANCE/databases.conf" <<CONF
# Written by scripts/firebird.sh.
security.db = $FB_INSTANCE/security3.fdb
{
	RemoteAccess = false
}
CONF
    for f in plugins.conf fbtrace.conf; do
        [ -f "/etc/firebird/3.0/$f" ] && cp "/etc/firebird/3.0/$f" "$FB_INSTANCE/$f"
    done
    for sys in /usr/lib/*/firebird/3.0 /usr/lib/firebird/3.0; do
        if [ -f "$sys/firebird.msg" ]; then ln -sfn "$sys/firebird.msg" "$FB_INSTANCE/firebird.msg"; break; fi
    done
    return 0
}

# Creates the instance's security database when absent and sets SYSDBA's password. Embedded
# access (no server, no old password needed), so only while this instance's server is stopped.
fb_set_password() {
    local sec=$FB_INSTANCE/security3.fdb pw
    pw=$(fb_sql_quote "$FB_PASSWORD")
    if [ ! -s "$sec" ]; then
        rm -f "$sec"
        printf "CREATE DATABASE '%s';\nCOMMIT;\n" "$(fb_sql_quote "$sec")" \
            | fb_env isql-fb -q -b -user "$FB_USER" >/dev/null || { rm -f "$sec"; fb_die "cannot create $sec"; return 1; }
    fi
    printf "CREATE OR ALTER USER %s PASSWORD '%s';\nCOMMIT;\n" "$FB_USER" "$pw" \
        | fb_env isql-fb -q -b -user "$FB_USER" "$sec" >/dev/null || { fb_die "cannot set $FB_USER's password in $sec"; return 1; }
}

# Starts bin/fbserver unless a process named fbserver runs; waits until port 3050 answers and
# SYSDBA's password is accepted.
fb_start() {
    local pid i
    fb_prepare_instance || return 1
    pid=$(fb_pid)
    if [ -n "$pid" ]; then
        for i in $(seq 1 100); do fb_port_open && break; sleep 0.2; done
        if fb_login_ok; then
            fb_log "fbserver already runs (pid $pid)"
            return 0
        fi
        fb_die "fbserver (pid $pid) runs but does not accept $FB_USER's password; stop it (kill $pid) and run again"
        return 1
    fi
    if fb_port_open; then
        fb_die "port $FB_PORT is held by another server (Debian's firebird3.0 service? stop it: systemctl disable --now firebird3.0, or /etc/init.d/firebird3.0 stop)"
        return 1
    fi
    fb_set_password || return 1
    ( cd "$FB_INSTANCE" && fb_env setsid bin/fbserver >>"$FB_INSTANCE/fbserver.log" 2>&1 </dev/null & )
    for i in $(seq 1 150); do
        fb_port_open && break
        sleep 0.2
    done
    pid=$(fb_pid)
    if [ -z "$pid" ] || ! fb_port_open; then
        tail -n 20 "$FB_INSTANCE/fbserver.log" >&2 2>/dev/null
        fb_die "fbserver did not start (log: $FB_INSTANCE/fbserver.log, /var/log/firebird/firebird3.0.log)"
        return 1
    fi
    echo "$pid" > "$FB_INSTANCE/fbserver.pid"
    fb_login_ok || { fb_die "fbserver runs but does not accept $FB_USER's password"; return 1; }
    fb_log "fbserver started (pid $pid), localhost:$FB_PORT, log $FB_INSTANCE/fbserver.log"
}

# fb_create_db ABS_PATH SCHEMA_FILE: creates the database through the server, runs the schema's
# statements and commits. Removes a half-made file on failure.
fb_create_db() {
    local db=$1 schema=$2 sql rc=0
    case $db in /*) ;; *) fb_die "fb_create_db needs an absolute path: $db"; return 1 ;; esac
    [ -f "$schema" ] || { fb_die "no schema file $schema"; return 1; }
    [ -e "$db" ] && { fb_die "$db exists"; return 1; }
    mkdir -p "$(dirname "$db")" || return 1
    sql=$(mktemp) || return 1
    {
        printf "CREATE DATABASE 'localhost/%s:%s' USER '%s' PASSWORD '%s' DEFAULT CHARACTER SET UTF8;\n" \
            "$FB_PORT" "$(fb_sql_quote "$db")" "$FB_USER" "$(fb_sql_quote "$FB_PASSWORD")"
        cat "$schema"
        printf '\nCOMMIT;\n'
    } > "$sql"
    isql-fb -q -b -ch UTF8 -i "$sql" >&2 || rc=$?
    rm -f "$sql"
    if [ "$rc" != 0 ]; then
        rm -f "$db"
        fb_die "creating $db from $schema failed"
        return 1
    fi
    fb_log "created $db from $schema"
}

# fb_link_literal EXE_DIR: the program's connection string names EXE_DIR\Data\DBCARNET.FDB with a
# backslash, which Firebird on Linux takes as the file "<exe folder name>\Data\DBCARNET.FDB" in
# the folder above EXE_DIR. That name becomes a (relative) symlink to EXE_DIR/Data/DBCARNET.FDB.
fb_link_literal() {
    local exe_dir=${1%/} parent name
    parent=$(dirname "$exe_dir")
    name=$(basename "$exe_dir")
    ln -sfn "$name/Data/DBCARNET.FDB" "$parent/$name\\Data\\DBCARNET.FDB"
}

# fb_write_registry REGISTRY_DIR VALUE: Mono's machine registry (the folder MONO_REGISTRY_PATH
# names) gets HKLM\SOFTWARE\Firebird Project\Firebird Server\Instances, DefaultInstance = VALUE.
# Mono 6.8 lays it out as REGISTRY_DIR/LocalMachine/<subkeys in lower case>/values.xml.
fb_write_registry() {
    local dir=$1/LocalMachine/software/firebird\ project/firebird\ server/instances v=$2
    v=${v//&/&amp;}; v=${v//</&lt;}; v=${v//>/&gt;}; v=${v//\"/&quot;}
    mkdir -p "$dir" || return 1
    printf '<values>\n<value name="DefaultInstance"\ntype="string">%s</value>\n</values>\n' "$v" > "$dir/values.xml"
}
