#!/usr/bin/env bash
# Stand-in for the analyzer device on a serial line (not the device itself): socat makes a pty,
# /tmp/analyzer-tty, with STDIO on the other end. Each line typed (or piped) in goes to the program
# as a device line; each command the program sends is printed. It builds stubs/modemlines.c
# (gcc) into /tmp/analyzer-modemlines.so, which the program must be started with, so that Mono's
# SerialPort.Open can set the modem lines on the pty:
#   LD_PRELOAD=/tmp/analyzer-modemlines.so mono src/bin/Debug/net48/RemoteControlForAnalyze.exe
# In the window: COM port /tmp/analyzer-tty, IP address empty, then Connect.
# Mono never raises SerialPort.DataReceived, so the program sends on this line but receives nothing.
set -eu
gcc -shared -fPIC -o /tmp/analyzer-modemlines.so "$(dirname "$0")/modemlines.c" -ldl
echo "analyzer stand-in at /tmp/analyzer-tty: type device lines, Ctrl-D ends" >&2
socat STDIO PTY,link=/tmp/analyzer-tty,raw,echo=0,cr
