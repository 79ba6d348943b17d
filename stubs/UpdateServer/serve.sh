#!/usr/bin/env bash
# STAND-IN for the vendor's update servers: the web server that publishes
# current_build/CurrentBuild.txt and the FTP server that publishes /CurrentBuild.txt.
# Serves site/ over HTTP (Debian's python3 http.server) and site/current_build/ over FTP
# (Debian's python3-pyftpdlib, account updates@vendor.example), on 127.0.0.1 only.
# Ports and password: UPDATE_HTTP_PORT (8765), UPDATE_FTP_PORT (2121), UPDATE_FTP_PASSWORD (stand-in).
# Given a command, runs it while serving, then stops both servers by their process ids and exits
# with the command's status; given none, serves until stopped.
set -u
here=$(cd "$(dirname "$0")" && pwd)
http_port=${UPDATE_HTTP_PORT:-8765}
ftp_port=${UPDATE_FTP_PORT:-2121}

/usr/bin/python3 -m http.server --bind 127.0.0.1 --directory "$here/site" "$http_port" >/dev/null 2>&1 &
http_pid=$!
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p "$ftp_port" -d "$here/site/current_build" \
    -u updates@vendor.example -P "${UPDATE_FTP_PASSWORD:-stand-in}" >/dev/null 2>&1 &
ftp_pid=$!
trap 'kill $http_pid $ftp_pid 2>/dev/null' EXIT

for attempt in $(seq 50); do
    (: >/dev/tcp/127.0.0.1/$http_port && : >/dev/tcp/127.0.0.1/$ftp_port) 2>/dev/null && break
    sleep 0.2
done

if [ $# -gt 0 ]; then "$@"; else wait; fi
