#!/usr/bin/env bash
# Builds the program and its tests, then runs the tests under Mono (DISPLAY must name an X server);
# xunit's results go to logs/xunit.xml.
set -eo pipefail
cd "$(dirname "$0")/.."
dotnet build tests/ReportsMaster.Tests -nologo -v q
# the runner is run from beside the tests, so the program's run path (the skins, Data) is the tests' folder
out=tests/ReportsMaster.Tests/bin/Debug/net48
cp -u "$(dotnet msbuild tests/ReportsMaster.Tests -getProperty:PkgXunit_runner_console)"/tools/net472/* "$out"/
runner="$out/xunit.console.exe"
mkdir -p logs
# Mono's file dialog opens in the folder it remembers (~/.mono/mwf_config), else on the desktop folder, and shows a
# message box (which the dialog test can't answer) when that folder is missing
mkdir -p "$HOME/Desktop"
# handle.exe's stand-in is found on PATH, as the program finds the real one on Windows
export PATH="$PWD/stubs/handle:$PATH" MONO_ENV_OPTIONS="${MONO_ENV_OPTIONS:---debug}"
mono "$runner" "$out"/ReportsMaster.Tests.dll -parallel none -noshadow -xml logs/xunit.xml
