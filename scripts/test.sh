#!/usr/bin/env bash
# The one test command: build, start everything afresh, run the tests against the running site, stop.
set -euo pipefail
source "$(dirname "${BASH_SOURCE[0]}")/settings.sh"
cd "$ROOT"
trap 'bash scripts/stop.sh --quiet' EXIT
bash scripts/start.sh --fresh
status=0
SITE_URL="$SITE_URL" MAILDIR="$MAILDIR" dotnet test tests/Tests.csproj -c "$CONFIG" --no-build --nologo \
    --logger "console;verbosity=normal" || status=$?
exit "$status"
