#!/usr/bin/env bash
# DocGen's one command:
#   bash run.sh test                 builds, then runs the tests under Xvfb
#   bash run.sh example [--pick] ORDER_ID ORDER_NO GENEALOGY_STRING DOC_GENO_KEY
# Starts the local MariaDB when it is not up and loads db/schema.sql into the database (docgen_test
# for the tests, docgen with db/sample.sql for the example). DOCGEN_DB, the connection string,
# defaults to that database on the local server's socket.
set -euo pipefail
cd "$(dirname "$0")"
cmd=${1:-}
shift || true
case "$cmd" in
	test) db=docgen_test ;;
	example) db=docgen ;;
	*) sed -n '2,4p' "$0"; exit 2 ;;
esac

mariadb-admin ping >/dev/null 2>&1 || service mariadb start >/dev/null
mariadb -e "CREATE DATABASE IF NOT EXISTS $db"
mariadb "$db" < db/schema.sql
export DOCGEN_DB="${DOCGEN_DB:-Server=/run/mysqld/mysqld.sock;Protocol=Unix;User ID=root;Database=$db}"

if [ "$cmd" = example ]; then
	mariadb "$db" < db/sample.sql
	dotnet build example/Example.csproj -nologo -v q
	if [ -n "${DISPLAY:-}" ]; then exec mono example/bin/Debug/net48/Example.exe "$@"; fi
	exec xvfb-run -a mono example/bin/Debug/net48/Example.exe "$@"
fi

dotnet build tests/DocGen.Tests.csproj -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
out=$(mktemp)
set +e
timeout 900 xvfb-run -a mono "$runner" tests/bin/Debug/net48/DocGen.Tests.dll 2>&1 | tee "$out"
rc=${PIPESTATUS[0]}
set -e
grep -oE 'Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+, Skipped: [0-9]+' "$out" \
	| awk -F'[^0-9]+' '{ print $2 - $3 - $4 - $5 " passed, " $3 + $4 " failed, " $5 " skipped" }'
rm -f "$out"
exit "$rc"
