#!/usr/bin/env bash
# Puts the stand-ins of stubs/ where Mono looks for what Windows would give HWork and MyDesk,
# then starts one of them from its build folder, or runs the tests:
#   bash stubs/run.sh MyDesk | HWork | test
# - Mono's registry (MONO_REGISTRY_PATH): HKLM\SOFTWARE\Microsoft\Windows\CurrentVersion\Setup
#   BootDir points at stubs/bootdir/, the stand-ins of the programs the quick-launch bar lists;
# - a zh_CN.GBK locale, so that Encoding.Default is code page 936 as on a Chinese Windows;
# - fonts.conf, so that Mono's default font measures as the one the forms were laid out with;
# - MONO_IOMAP=all, so that paths written with backslashes resolve;
# - the database HWork.dll, made from 001_HWork/HWork.sql where the program opens it;
# - a copy of mono named after the program: Mono names a process after its binary, and MyDesk
#   looks for a second start of itself by its process name, as on Windows.
set -eo pipefail
top=$(cd "$(dirname "$0")/.." && pwd)
case "$1" in
  MyDesk) state=$top/002_MyDesk/bin/Debug/net48 ;;
  HWork) state=$top/001_HWork/bin/Debug/net48 ;;
  test) state=$top/tests/bin/Debug/net48 ;;
  *) echo "usage: bash stubs/run.sh MyDesk|HWork|test" >&2; exit 2 ;;
esac
[ "$1" = test ] || [ -f "$state/$1.exe" ] || dotnet build "$top" -v q -nologo
mkdir -p "$state"

export MONO_REGISTRY_PATH=$state/registry
setup=$MONO_REGISTRY_PATH/LocalMachine/software/microsoft/windows/currentversion/setup
mkdir -p "$setup"
printf '<values><value name="BootDir" type="string">%s/</value></values>\n' "$top/stubs/bootdir" > "$setup/values.xml"

export LOCPATH=$state/locale
mkdir -p "$LOCPATH"
[ -d "$LOCPATH/zh_CN.GBK" ] || localedef -i zh_CN -f GBK "$LOCPATH/zh_CN.GBK" 2>/dev/null || [ -d "$LOCPATH/zh_CN.GBK" ]
export LC_CTYPE=zh_CN.GBK

export FONTCONFIG_FILE=$top/stubs/fonts.conf MONO_IOMAP=all

if [ "$1" = test ]; then
  dotnet build "$top/Suite.slnx" -v q -nologo | grep -E "error|rror\(s\)"
  cd "$state"
  xvfb-run -a mono xunit.console.exe Tests.dll -noshadow 2>&1 | tee test.log | grep -a -E "\[FAIL\]|Total:" || true
  sed -nE 's/.*Total: ([0-9]+), Errors: ([0-9]+), Failed: ([0-9]+), Skipped: ([0-9]+).*/\1 \2 \3 \4/p' test.log |
    { read -r all errors failed skipped; echo "$((all - errors - failed - skipped)) passed, $((errors + failed)) failed, $skipped skipped"; }
  grep -aq "Errors: 0, Failed: 0," test.log
else
  cd "$state"
  [ -f HWork.dll ] || sqlite3 HWork.dll < "$top/001_HWork/HWork.sql"
  [ -x "$1" ] || cp "$(readlink -f "$(command -v mono)")" "$1"
  exec "./$1" "$1.exe"
fi
