#!/usr/bin/env bash
# Builds the library, its tests and the example, and runs the tests under Mono (installed when missing).
set -euo pipefail
cd "$(dirname "$0")"
if ! command -v mono >/dev/null 2>&1; then
    apt-get update && apt-get install -y mono-devel
fi
dotnet build tests/GARTARO.C1.ViewModels.Tests.csproj -o out/tests
dotnet build example/GARTARO.C1.ViewModels.Example.csproj -o out/example
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe)
mono "$runner" out/tests/GARTARO.C1.ViewModels.Tests.dll
