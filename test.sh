#!/usr/bin/env bash
# Builds the solution and runs each test assembly under Mono, with a virtual display for the windows.
# Each assembly gets a runner of its own: two WinForms assemblies in one Mono process crash it.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Beltator.slnx -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
for tests in bin/*.Tests.dll; do
    xvfb-run -a mono "$runner" "$tests" -parallel none
done
