# The one place of ports and paths; sourced by the other scripts.
# (WebSite/web.config repeats SQL_PORT and SMTP_PORT; tests/Site.cs repeats SITE_PORT and SQL_PORT.)
ROOT="$(cd "$(dirname "${BASH_SOURCE[0]}")/.." && pwd)"
SITE_PORT=8080
FASTCGI_PORT=9000
SQL_PORT=1433
SMTP_PORT=2525
RUN_DIR="$ROOT/run"
DB_FILE="$RUN_DIR/evretix.db"
MAILDIR="$RUN_DIR/Maildir"
LOG_DIR="$RUN_DIR/logs"
SITE_URL="http://127.0.0.1:$SITE_PORT/"
# Uploaded and generated files the site writes under WebSite/ (deleted by start.sh --fresh)
RUN_DATA=(WebSite/UploadFiles/ADImageCenter WebSite/ClientBin/Magazine)
ADMIN_NAME=admin
ADMIN_PASSWORD='EvreTix@2026'
CONFIG=Debug
SQL_DLL="$ROOT/stubs/SqlServer/bin/$CONFIG/net10.0/SqlServer.dll"
# Debian's python3 (with python3-aiosmtpd), not one of pyenv's
PYTHON=/usr/bin/python3
