#!/usr/bin/env bash
# Builds the solution and runs every test assembly under Mono, with a virtual display for the windows.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Beltator.slnx -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
xvfb-run -a mono "$runner" bin/*.Tests.dll -parallel none
