#!/bin/bash
# Starts the update wizard (Update.exe) on this machine: builds it with the suite and unzip.exe beside it, does the
# installer's work for that folder (install/install.sh: databases, registry values, data folders), starts the stand-in
# for the maker's web server on 127.0.0.1:8790 when none answers there (its options are passed on, e.g.
# --latest-version 6.0 offers an upgrade to download; the same version with a later --latest-build is an update, which
# the wizard does in place), then runs Update.exe under Mono. The wizard lets one copy of itself run, counting the
# processes of its own name, so Mono runs it under a copy of itself named after the program.
#   bash UpdateWizard/start.sh [webserver.py options]
set -e
cd "$(dirname "$0")"
dotnet build UpdateWizard.csproj -nologo -v q
bash ../install/install.sh --program-dir "$PWD/bin/Debug/net48/"
if ! (exec 3<>/dev/tcp/127.0.0.1/8790) 2>/dev/null; then
  python3 ../stubs/servers/webserver.py "$@" & web=$!
  trap 'kill $web' EXIT
  sleep 1
fi
cp "$(command -v mono)" bin/Debug/net48/Update
cd bin/Debug/net48 && MONO_IOMAP=all ./Update Update.exe
