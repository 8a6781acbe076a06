#!/bin/bash
# Starts Easy Organizer Suite on this machine: builds it, does the installer's work (the databases from schema/, the
# registry values, the data folders; the user's data is kept from one start to the next), starts the stand-ins for
# the maker's web server and for the mail server (stubs/servers/, on 127.0.0.1) and the PDF printer, then runs
# easySuite.exe under Mono.
# The suite lets one copy of itself run, counting the processes of its own name, so Mono runs it under a copy of
# itself named after the program.
set -e
cd "$(dirname "$0")"
dotnet build easySuite.csproj -nologo -v q
bash install/install.sh --program-dir "$PWD/bin/Debug/net48/"
bash stubs/servers/pdfprinter.sh
python3 stubs/servers/webserver.py & web=$!
python3 stubs/servers/smtpserver.py & smtp=$!
trap 'kill $web $smtp' EXIT
cp "$(command -v mono)" bin/Debug/net48/easySuite
cd bin/Debug/net48 && MONO_IOMAP=all ./easySuite easySuite.exe
