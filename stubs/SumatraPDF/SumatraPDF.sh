#!/bin/bash
# Stands in for SumatraPDF.exe, the PDF viewer that 004_LorsaNor's help starts from binPDF beside the program
# (copied there by the build), with the arguments "<file>" -reuse-instance -page <n>. It hands the file on to
# the desktop's PDF viewer through xdg-open (Debian's xdg-utils), which takes no page.
exec xdg-open "$1"
