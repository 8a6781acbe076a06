#!/bin/bash
# The printer's stand-in: Debian's cups and cups-pdf, a PDF printer named PDF (the pages land as PDF files in the
# printing user's ~/PDF/). Starts cupsd when it isn't running and adds the printer as the default when there is none.
pgrep -x cupsd >/dev/null || cupsd || { echo "pdfprinter: cupsd could not be started" >&2; exit 0; }
for i in $(seq 20); do lpstat -r >/dev/null 2>&1 && break; sleep 0.5; done
if ! lpstat -d 2>/dev/null | grep -q "system default destination:"; then
    lpadmin -p PDF -E -v cups-pdf:/ -P /usr/share/ppd/cups-pdf/CUPS-PDF_opt.ppd 2>/dev/null && lpadmin -d PDF
fi
