#!/usr/bin/env bash
# Builds the library and the pages (into WebSite/bin), the SQL Server stand-in and the tests.
# Quiet when it works; on an error prints that build's messages and fails.
set -euo pipefail
source "$(dirname "${BASH_SOURCE[0]}")/settings.sh"
cd "$ROOT"
for project in Library/Library.csproj WebSite/WebSite.csproj stubs/SqlServer/SqlServer.csproj tests/Tests.csproj
do
    if ! out=$(dotnet build "$project" -c "$CONFIG" -nologo -v q -clp:ErrorsOnly 2>&1)
    then
        echo "$out" >&2
        echo "build of $project failed" >&2
        exit 1
    fi
done
echo "built Library, WebSite, stubs/SqlServer, tests ($CONFIG)"
