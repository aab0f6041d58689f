#!/bin/sh
set -e
cd "$(dirname "$0")"
./start.sh
dotnet test tests
