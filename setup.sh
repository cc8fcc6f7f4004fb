#!/usr/bin/env bash
# Installs on a clean Debian machine what the build, the tests and the program need.
# Quick when everything is already there.
set -e
packages="mono-complete xvfb xauth sqlite3 libblas3 liblapack3 gcc libgl-dev libglu1-mesa-dev libx11-dev libgl1 libglu1-mesa libgl1-mesa-dri xdg-utils"
missing=""
for p in $packages; do
	dpkg -s "$p" >/dev/null 2>&1 || missing="$missing $p"
done
if [ -n "$missing" ]; then
	export DEBIAN_FRONTEND=noninteractive
	apt-get update -qq
	apt-get install -y -qq $missing >/dev/null
fi
command -v dotnet >/dev/null || { echo "setup: the dotnet SDK is missing" >&2; exit 1; }
