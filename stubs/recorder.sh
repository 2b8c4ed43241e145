#!/bin/sh
# Stand-in for programs of other hosts that brataVo starts by name: the web browser iexplore.exe
# and Windows Installer msiexec.exe. Copied beside brataVo.exe into stubs/ under those names, it
# records its arguments (the address to open, or the product code to remove) in <name>.log there.
name=$(basename "$0" .exe)
echo "$*" >> "$(dirname "$0")/$name.log"
echo "$name $*"
