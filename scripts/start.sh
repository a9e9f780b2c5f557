#!/usr/bin/env bash
# Builds, then starts in the background (pid files in run/): the SQL Server stand-in, the SMTP
# server, Mono's FastCGI server with the site, and nginx in front of it.
# --fresh: delete the database, the mail and the uploaded/generated files first.
set -euo pipefail
source "$(dirname "${BASH_SOURCE[0]}")/settings.sh"
cd "$ROOT"
# the servers must not inherit a caller's open files (a lock held by flock would stay held)
for fd in $(ls /proc/$$/fd); do [ "$fd" -gt 2 ] && [ "$fd" -lt 255 ] && eval "exec $fd>&-" 2>/dev/null || true; done
fresh=0
for arg in "$@"
do
    case "$arg" in
        --fresh) fresh=1 ;;
        *) echo "usage: $0 [--fresh]" >&2; exit 2 ;;
    esac
done

bash scripts/build.sh
bash scripts/stop.sh --quiet

if [ "$fresh" = 1 ]
then
    rm -rf "$DB_FILE" "$DB_FILE-wal" "$DB_FILE-shm" "$DB_FILE-journal" "$MAILDIR" "$RUN_DIR/tmp"
    for dir in "${RUN_DATA[@]}"
    do
        rm -rf "${ROOT:?}/$dir"
    done
fi
mkdir -p "$LOG_DIR" "$RUN_DIR/tmp" "$RUN_DIR/nginx" "$MAILDIR"/{cur,new,tmp}

port_open()
{
    (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null
}

# start NAME PORT LOG COMMAND...: runs COMMAND in the background and waits until PORT answers.
start()
{
    local name=$1 port=$2 log=$3
    shift 3
    if port_open "$port"
    then
        echo "$name: port $port is already in use" >&2
        exit 1
    fi
    local try pid
    for try in 1 2
    do
        nohup "$@" > "$log" 2>&1 < /dev/null &
        pid=$!
        echo "$pid" > "$RUN_DIR/$name.pid"
        for _ in $(seq 1 300)
        do
            if port_open "$port"
            then
                echo "$name: listening on 127.0.0.1:$port"
                return 0
            fi
            if ! kill -0 "$pid" 2>/dev/null
            then
                local status=0
                wait "$pid" || status=$?
                echo "$name exited with status $status (try $try)" >&2
                break
            fi
            sleep 0.2
        done
        kill "$pid" 2>/dev/null || true
    done
    echo "$name did not start; the end of $log:" >&2
    tail -n 30 "$log" >&2
    exit 1
}

start sql "$SQL_PORT" "$LOG_DIR/sql.log" \
    dotnet "$SQL_DLL" --port "$SQL_PORT" --db "$DB_FILE" --schema db

start smtp "$SMTP_PORT" "$LOG_DIR/smtp.log" \
    "$PYTHON" -m aiosmtpd -n -l "127.0.0.1:$SMTP_PORT" -c aiosmtpd.handlers.Mailbox "$MAILDIR"

start fastcgi "$FASTCGI_PORT" "$LOG_DIR/fastcgi.log" \
    env MONO_IOMAP=all MONO_ENV_OPTIONS=--debug LANG=C.UTF-8 LC_ALL=C.UTF-8 TMPDIR="$RUN_DIR/tmp" \
    fastcgi-mono-server4 --applications="/:$ROOT/WebSite" --socket="tcp:127.0.0.1:$FASTCGI_PORT" \
    --printlog --loglevels=Standard

sed -e "s|@ROOT@|$ROOT|g" -e "s|@RUN_DIR@|$RUN_DIR|g" -e "s|@LOG_DIR@|$LOG_DIR|g" \
    -e "s|@SITE_PORT@|$SITE_PORT|g" -e "s|@FASTCGI_PORT@|$FASTCGI_PORT|g" \
    scripts/nginx.conf.in > "$RUN_DIR/nginx.conf"
start nginx "$SITE_PORT" "$LOG_DIR/nginx.log" \
    nginx -p "$RUN_DIR" -e "$LOG_DIR/nginx-error.log" -c "$RUN_DIR/nginx.conf"

# Mono compiles the site (and each folder's pages) on the first request: wait for that one to come back.
status=$(curl -s -o /dev/null -w '%{http_code}' --max-time 300 "${SITE_URL}manage/Login.aspx" || true)
echo "first request (/manage/Login.aspx): HTTP $status"
echo
echo "EvreTix is running at $SITE_URL"
echo "administrator: ${SITE_URL}manage/Login.aspx  name: $ADMIN_NAME  password: $ADMIN_PASSWORD"
echo "stop with: bash scripts/stop.sh"
