#!/usr/bin/env bash
# One command for the whole project:
#   ./run.sh test   installs what is missing, builds everything and runs the tests
#   ./run.sh build  installs what is missing and builds everything
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
XUNIT="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"

install() {
  local missing=""
  command -v mono >/dev/null || missing="$missing mono-complete"
  if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
  fi
}

build() {
  dotnet build TimeAttendance.slnx -nologo -v q
}

run_tests() {
  local out=/tmp/ta-tests.txt
  set +e
  mono "$XUNIT" tests/bin/Tests.dll -noshadow 2>&1 | tee "$out"
  local rc=${PIPESTATUS[0]}
  set -e
  # The plain closing line: N passed, N failed.
  sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$out" | tail -1 |
    awk '{ print ($1 - $2 - $3 - $4) " passed, " ($2 + $3) " failed, " $4 " skipped" }'
  return $rc
}

case "${1:-}" in
  build) install; build ;;
  test) install; build; run_tests ;;
  *) echo "usage: ./run.sh build|test"; exit 1 ;;
esac
