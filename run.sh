#!/usr/bin/env bash
# Runs CineBot against the stand-ins, e.g. ./run.sh -mode news
# Builds if needed, starts the web stand-in (stubs/WebSite) on 127.0.0.1:8080 when it is not
# running, and runs the program in the working folder run/ (data/ holds the stored collections,
# filled from examples/data on the first run; driver/ holds the link to chromedriver), in the
# site's French culture.
set -euo pipefail
root="$(cd "$(dirname "$0")" && pwd)"
work="$root/run"

dotnet build "$root/src/CineBot.csproj" -nologo -v q -clp:ErrorsOnly
dotnet build "$root/stubs/WebSite/WebSite.csproj" -nologo -v q -clp:ErrorsOnly

if ! curl -s -o /dev/null http://127.0.0.1:8080/; then
    nohup dotnet "$root/stubs/WebSite/bin/Debug/net10.0/WebSite.dll" --urls http://127.0.0.1:8080 > "$root/stubs/WebSite/website.log" 2>&1 &
    for _ in $(seq 50); do curl -s -o /dev/null http://127.0.0.1:8080/ && break; sleep 0.2; done
fi

mkdir -p "$work/driver" "$work/data"
ln -sf /usr/bin/chromedriver "$work/driver/chromedriver"
for file in "$root"/examples/data/*.json; do
    [ -e "$work/data/$(basename "$file")" ] || cp "$file" "$work/data/"
done

export http_proxy=http://127.0.0.1:8080 no_proxy=localhost,127.0.0.1
cd "$work"
exec env LC_ALL=fr_FR.UTF-8 dotnet "$root/src/bin/Debug/net10.0/CineBot.dll" "$@"
