#!/usr/bin/env bash
# Builds the whole solution and runs the tests under Mono (with a virtual display where there is none).
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build LADR.slnx -c Release -nologo -clp:ErrorsOnly
RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
XVFB=""
if [ -z "${DISPLAY:-}" ]; then XVFB="xvfb-run -a"; fi
$XVFB mono "$RUNNER" tests/LADR.Tests/bin/Release/net48/LADR.Tests.dll -parallel none "$@"
