#!/usr/bin/env bash
# Builds the web application, its precompiled views, the sample data and the page's scripts,
# then runs the tests under Mono (the site tests start the site with start.sh).
set -eu
cd "$(dirname "$0")"
# The page's scripts and styles, from the npm registry, under the names Links and the views use.
npm install --no-audit --no-fund --loglevel=error
web=src/VelriNo/Web
n=node_modules
mkdir -p $web/Scripts/i18n $web/Content/bootstrap $web/Content/themes/ralvivik
cp $n/jquery/jquery.js $web/Scripts/jquery-1.7.2.js
# The npm builds of jQuery UI and jqGrid are wrapped for CommonJS; the browser takes them unwrapped.
sed '1{/require(/d}' $n/jquery-ui/jquery-ui.js > $web/Scripts/jquery-ui-1.8.20.js
cp -r $n/jquery-ui/themes/base/jquery-ui.css $n/jquery-ui/themes/base/images $web/Content/themes/ralvivik/
cp $n/underscore/underscore.js $web/Scripts/underscore.js
cp $n/numeral/min/numeral.min.js $web/Scripts/numeral.min.js
cp $n/timepicker/jquery.timepicker.min.js $web/Scripts/jquery.timepicker.min.js
cp $n/timepicker/jquery.timepicker.css $web/Content/jquery.timepicker.css
cp $n/bootstrap/dist/css/bootstrap.css $web/Content/bootstrap/bootstrap.css
for f in jquery.jqGrid.src.js:jquery.jqGrid.js i18n/grid.locale-en.js:i18n/grid.locale-en.js; do
  perl -0pe 's{//\@add\r?\n(module\.exports = function\(jQuery\) \{|\};)\r?\n//\@add(\r?\n)?}{}g' $n/jqgrid/js/${f%%:*} > $web/Scripts/${f#*:}
done
cp $n/jqgrid/css/ui.jqgrid.css $web/Content/ui.jqgrid.css
node $n/modernizr/bin/modernizr -q -u -f inputtypes -o setClasses -d $web/Scripts/modernizr-2.5.3.js
dotnet build tests/VelriNo.Tests/VelriNo.Tests.csproj -nologo -v q
out=tests/VelriNo.Tests/bin/Debug/net48
export LD_LIBRARY_PATH="$PWD/src/VelriNo/Web/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}"
status=0
mono "$(cat "$out/runner.path")" "$out/VelriNo.Tests.dll" -noappdomain -noshadow -xml "$out/results.xml" "$@" || status=$?
sed -n 's/.*<assembly [^>]*passed="\([0-9]*\)" failed="\([0-9]*\)".*/\1 passed, \2 failed/p' "$out/results.xml"
exit $status
