#!/bin/bash
# Builds SmartReleEasyProg and the stand-ins in stubs/, then starts the program under Mono with
# one stand-in SmartRele on COM3 (./run.sh), or runs every test (./run.sh test).
set -e
root=$(cd "$(dirname "$0")" && pwd)
stubs=$root/stubs/SmartRele
mkdir -p "$stubs/bin"
gcc -O2 -Wall -o "$stubs/bin/smartrele" "$stubs/smartrele.c"
gcc -O2 -Wall -shared -fPIC -o "$stubs/bin/ptyserial.so" "$stubs/ptyserial.c" -ldl
# no sound card here: a beep or a message box's sound would leave a Mono thread spinning
printf 'pcm.!default { type null }\n' > "$stubs/bin/alsa.conf"
export ALSA_CONFIG_PATH=$stubs/bin/alsa.conf

if [ "$1" = test ]; then
  export SMARTRELE_STUB=$stubs/bin/smartrele LD_PRELOAD=$stubs/bin/ptyserial.so
  exec dotnet test "$root/tests/SmartReleEasyProg.Tests" --blame-hang-timeout 2min "${@:2}"
fi

dotnet build "$root/src/SmartReleEasyProg"
cd "$root/src/SmartReleEasyProg/bin/Debug/net48"
"$stubs/bin/smartrele" COM3 &
trap 'kill $!' EXIT
LD_PRELOAD=$stubs/bin/ptyserial.so mono SmartReleEasyProg.exe
