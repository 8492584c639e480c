#!/usr/bin/env bash
# Starts TestUI: PostgreSQL when it is down, a build when the sources changed, then the program
# (under Xvfb when there is no display). One optional argument: test, repeater or clientesfull.
set -e
cd "$(dirname "$0")"
bash db.sh
exe=src/bin/Debug/TestUI.Main.exe
if [ ! -f "$exe" ] || [ -n "$(find src JA.Framework TestUI.DTO TestUI.BLL TestUI.DAL stubs -newer "$exe" -type f \
        \( -name '*.cs' -o -name '*.sql' -o -name '*.csproj' -o -name '*.config' \) -not -path '*/obj/*' -not -path '*/bin/*' | head -n 1)" ]; then
    dotnet build src/TestUI.Main.csproj
fi
cd src/bin/Debug
if [ -z "$DISPLAY" ]; then
    exec xvfb-run -a mono TestUI.Main.exe "$@"
fi
exec mono TestUI.Main.exe "$@"
