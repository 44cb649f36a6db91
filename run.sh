#!/usr/bin/env bash
# Starts the program as a user would, with the transmitter stand-in (stubs/HartDevice) on the
# serial port $PORT (default /dev/ttyUSB9). Arguments go to the stand-in, e.g. --type MPT2.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-/dev/ttyUSB9}
dotnet build MPT3Configurator.slnx -v q -nologo
socat PTY,link="$PORT",raw,echo=0 EXEC:"mono $PWD/stubs/HartDevice/bin/Debug/net48/HartDevice.exe ${*:---type MPT3}" &
trap 'kill $!' EXIT
sleep 1
cd MPT3Configurator/bin/Debug/net48
mono MPT3Configurator.exe
