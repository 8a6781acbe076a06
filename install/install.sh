#!/usr/bin/env bash
# The install step (see install/README.md): builds install/EOSInstall.csproj and runs it under Mono, which writes
# the registry values the suite reads, makes its data folders and makes the two databases from schema/*.sql.
#   install/install.sh [--program-dir DIR] [--user-dir DIR] [--fresh] [--no-registry]
# DIR defaults: the program folder is bin/Debug/net48/ of this repository (where `dotnet build easySuite.csproj`
# puts easySuite.exe), the user data folder is "$HOME/Easy Organizer Suite/".
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"

# System.Data.SQLite reaches Debian's libsqlite3.so.0 (see stubs/OleDb/System.Data.SQLite.dll.config).
if ! ldconfig -p | grep -q 'libsqlite3\.so\.0'; then
  if [ "$(id -u)" = 0 ]; then
    apt-get install -y -q libsqlite3-0 >/dev/null
  else
    echo "install: Debian's libsqlite3-0 is missing (apt-get install libsqlite3-0)" >&2
    exit 1
  fi
fi

args=("$@")
case " $* " in *" --program-dir "*) ;; *) args+=(--program-dir "$here/../bin/Debug/net48") ;; esac
case " $* " in *" --user-dir "*) ;; *) args+=(--user-dir "$HOME/Easy Organizer Suite") ;; esac

# One build and run at a time (this file locked): test processes side by side (tests/run.sh) each make their databases
# here, and a build with another HOME compiles EOSInstall.exe again into the same bin/ and obj/.
exec 9<"$0"
flock 9
if ! build_log="$(dotnet build "$here/EOSInstall.csproj" -c Release -nologo 2>&1)"; then
  echo "$build_log" >&2
  exit 1
fi
exec mono "$here/bin/Release/net48/EOSInstall.exe" --schema "$here/../schema" "${args[@]}"
