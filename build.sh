#!/usr/bin/env bash
# Builds the web application, its precompiled views, the sample data and the page's scripts,
# then runs the tests under Mono (the site tests start the site with start.sh).
set -eu
cd "$(dirname "$0")"
dotnet build tests/VelriNo.Tests/VelriNo.Tests.csproj -nologo -v q
out=tests/VelriNo.Tests/bin/Debug/net48
export LD_LIBRARY_PATH="$PWD/001_VelriNo/src/VelriNo/Web/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
status=0
mono "$(cat "$out/runner.path")" "$out/VelriNo.Tests.dll" -noappdomain -noshadow -xml "$out/results.xml" "$@" || status=$?
sed -n 's/.*<assembly [^>]*passed="\([0-9]*\)" failed="\([0-9]*\)".*/\1 passed, \2 failed/p' "$out/results.xml"
exit $status
