#!/bin/bash
# Starts the Auto Importer (easySuite.AutoImportView.exe) on this machine: builds it with the suite beside it, does the
# installer's work for that folder (install/install.sh), then runs it under Mono. The Auto Importer is offered in the
# Pro edition only: in the trial it says so and closes. It lets one copy of itself run, counting the processes of its
# own name, so Mono runs it under a copy of itself named after the program.
#   bash AutoImport/start.sh
set -e
cd "$(dirname "$0")"
dotnet build AutoImport.csproj -nologo -v q
bash ../install/install.sh --program-dir "$PWD/bin/Debug/net48/"
cp "$(command -v mono)" bin/Debug/net48/easySuite.AutoImportView
cd bin/Debug/net48 && MONO_IOMAP=all ./easySuite.AutoImportView easySuite.AutoImportView.exe
