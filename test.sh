#!/usr/bin/env bash
# Builds everything and runs the tests under Mono.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/Security.Tests.csproj -nologo -v q
MONO_IOMAP=all mono tests/bin/runner/xunit.console.exe tests/bin/Security.Tests.dll -parallel none "$@"
