#!/bin/sh
# Stands in for ncdump.exe, the NetCDF dump program that 005_GartaRel starts (copied by the build to
# binNetCDF/x64/ncdump.exe and binNetCDF/x86/ncdump.exe beside the program). It hands the command on to
# Debian's ncdump (netcdf-bin), whose text output and exit code GartaRel reads as they are.
exec ncdump "$@"
