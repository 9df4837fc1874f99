#!/bin/bash
# Stands in for 7za.exe, the 7-Zip command-line program that 001_SelneNex starts (copied by the build to
# bin7zip/x64/7za.exe and bin7zip/x86/7za.exe beside the program). It hands the command on to Debian's 7za
# (p7zip-full) and returns its exit code. An archive listing ("l") gets the Windows line ends (CR LF) that
# SelneNex splits it on; every other command, streamed data included, passes through untouched.
set -o pipefail
if [ "$1" = "l" ]; then
    7za "$@" | sed 's/$/\r/'
    exit
fi
exec 7za "$@"
