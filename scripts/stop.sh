#!/usr/bin/env bash
# Stops what scripts/start.sh started, by the pid files in run/ (missing ones are skipped).
set -uo pipefail
source "$(dirname "${BASH_SOURCE[0]}")/settings.sh"
for name in nginx fastcgi smtp sql
do
    file="$RUN_DIR/$name.pid"
    [ -f "$file" ] || continue
    pid=$(cat "$file")
    if [ -n "$pid" ] && kill "$pid" 2>/dev/null
    then
        for _ in $(seq 1 50)
        do
            kill -0 "$pid" 2>/dev/null || break
            sleep 0.2
        done
        kill -9 "$pid" 2>/dev/null
        [ "${1:-}" = --quiet ] || echo "stopped $name"
    fi
    rm -f "$file"
done
exit 0
