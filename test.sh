#!/usr/bin/env bash
# Builds everything, starts the service stand-in and runs the tests under Mono (under Xvfb when no
# display is open). Needs stubs/setup.sh and lanvifen_dormelor/db/setup.sh run once on the machine.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Security.slnx -nologo -v q
bash stubs/LanviFenServer/start.sh
xvfb=""
[ -n "${DISPLAY:-}" ] || xvfb="xvfb-run -a"
MONO_IOMAP=all $xvfb mono tests/bin/runner/xunit.console.exe tests/bin/Security.Tests.dll -parallel none "$@"
