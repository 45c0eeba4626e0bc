#!/bin/bash
# Runs the built installer against the stand-in server (stubs/Server) in place of its download CDN,
# the Finder event API and Sentry. Usage: stubs/run-local.sh [--wpf] [--demo] [--campaign ID]
# Build first: dotnet build Renlenia.slnx
set -e
root="$(cd "$(dirname "$0")/.." && pwd)"
work="$(mktemp -d)"
port="$(python3 -c 'import socket; s = socket.socket(); s.bind(("127.0.0.1", 0)); print(s.getsockname()[1])')"
url="http://127.0.0.1:$port"

# A sample installer of its own size at the path of each of the four client links.
size=1000
for host in www.example pkg-cdn-demo.example; do
    mkdir -p "$work/$host/static/exe/installer"
    for name in RenleniaWindowsWinform_Full.exe RenleniaWindowsWPF_Full.exe; do
        size=$((size + 1000))
        head -c "$size" /dev/urandom > "$work/$host/static/exe/installer/$name"
    done
done

mono "$root/stubs/Server/bin/Debug/net48/Server.exe" "$port" "$work" &
server=$!
trap 'kill $server 2>/dev/null; rm -rf "$work"' EXIT
until (echo > "/dev/tcp/127.0.0.1/$port") 2>/dev/null; do kill -0 $server; sleep 0.2; done

export FINDER_API_URL="${FINDER_API_URL:-$url/v2/event/json}"
export SENTRY_DSN="${SENTRY_DSN:-http://key@127.0.0.1:$port/5}"
export WINFORMS_CLIENT_DOWNLOAD_LINK="${WINFORMS_CLIENT_DOWNLOAD_LINK:-$url/www.example/static/exe/installer/RenleniaWindowsWinform_Full.exe}"
export WPF_CLIENT_DOWNLOAD_LINK="${WPF_CLIENT_DOWNLOAD_LINK:-$url/www.example/static/exe/installer/RenleniaWindowsWPF_Full.exe}"
export WINFORMS_CLIENT_DOWNLOAD_LINK_DEMO="${WINFORMS_CLIENT_DOWNLOAD_LINK_DEMO:-$url/pkg-cdn-demo.example/static/exe/installer/RenleniaWindowsWinform_Full.exe}"
export WPF_CLIENT_DOWNLOAD_LINK_DEMO="${WPF_CLIENT_DOWNLOAD_LINK_DEMO:-$url/pkg-cdn-demo.example/static/exe/installer/RenleniaWindowsWPF_Full.exe}"

status=0
mono "$root/src/bin/Debug/net48/RenleniaOnlineInstaller.exe" "$@" || status=$?
exit $status
