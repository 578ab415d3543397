#!/usr/bin/env bash
# Lists the stand-in USB printer of stubs/Utils/usb-printer.txt among the host's printers. Under
# Mono the installed printers (the spooler's list on Windows) are the CUPS queues, so this adds a
# CUPS queue of that name, starting cupsd first when it is not running (packages cups-daemon and
# cups-client). The queue's device URI is never used: the project reaches the printer through the
# stand-in for the USB port monitor. Running it again leaves an existing queue as it is.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
name="$(sed -n 's/^name = //p' "$here/Utils/usb-printer.txt" | head -n 1)"
if ! command -v cupsd >/dev/null || ! command -v lpadmin >/dev/null; then
  echo "cupsd/lpadmin not installed (cups-daemon, cups-client)" >&2
  exit 1
fi
if ! lpstat -r 2>/dev/null | grep -qx "scheduler is running"; then
  cupsd
  for _ in $(seq 50); do lpstat -r 2>/dev/null | grep -qx "scheduler is running" && break; sleep 0.1; done
fi
if ! lpstat -p "$name" >/dev/null 2>&1; then
  lpadmin -p "$name" -E -v ipp://127.0.0.1:6310/ipp/print
fi
