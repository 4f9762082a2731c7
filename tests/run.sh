#!/usr/bin/env bash
# Builds every project and runs every test under Mono (MONO_IOMAP=all) and Xvfb with
# xunit.runner.console 2.9.3; prints "N passed, N failed" and exits non-zero on a failure.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build ERPiU.sln -nologo -v q
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
result="tests/ERPiU.Tests/bin/Debug/net48/TestResult.xml"
rm -f "$result"
MONO_IOMAP=all xvfb-run -a -s "-screen 0 1280x1024x24" \
  mono "$runner" tests/ERPiU.Tests/bin/Debug/net48/ERPiU.Tests.dll -noshadow -xml "$result" "$@" || true
python3 - "$result" <<'PY'
import sys, xml.etree.ElementTree as ET
try:
    a = ET.parse(sys.argv[1]).getroot().find("assembly")
    passed, failed = int(a.get("passed")), int(a.get("failed")) + int(a.get("errors", "0"))
except Exception as e:
    print("no test result: %s" % e); sys.exit(1)
print("%d passed, %d failed" % (passed, failed))
sys.exit(1 if failed or not passed else 0)
PY
