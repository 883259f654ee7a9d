#!/bin/bash
# Builds and runs the tests on a fresh test database (uid02205a_test, see tests/App.config).
set -euo pipefail
cd "$(dirname "$0")/.."
scripts/db.sh uid02205a_test fresh
dotnet test tests/Tests.csproj "$@"
