#!/usr/bin/env bash
# Stand-in for the serial gyro device (not the device itself): socat makes a pseudo-terminal pair,
# links one end at PORT (the first argument, /tmp/gyro unless given) and writes to it each
# "roll,pitch" line it is given on standard input, behind the "*" marker the device sends.
# Point the library at it with PORT=<that path> in "Serial Config.txt".
port=${1:-/tmp/gyro}
sed -u 's/^/*/' | exec socat -u STDIN "pty,raw,echo=0,link=$port"
