#!/bin/bash
# ./run.sh: builds and serves the site at http://127.0.0.1:8080/ until stopped.
# ./run.sh test: builds, serves, runs the tests against the site, then stops it.
set -e
cd "$(dirname "$0")"
dotnet build src -v q -nologo
trap 'kill $(jobs -p) 2>/dev/null' EXIT
fastcgi-mono-server4 --applications=/:src --socket=tcp:127.0.0.1:9000 &
nginx -p "$PWD" -c nginx.conf &
if [ "$1" = test ]; then
    curl -s --retry 60 --retry-connrefused --retry-delay 1 http://127.0.0.1:8080/ >/dev/null
    dotnet test tests
else
    wait
fi
