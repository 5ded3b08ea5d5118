#!/bin/bash
# Stand-in host (see README): installs and starts what the Workbench needs on a Debian machine in place of Windows:
# Mono with Windows Forms, libgdiplus, an X display (Xvfb), ImageMagick for screenshots, and the printing services.
# Run as root (or with sudo available). Idempotent: installs only what is missing, starts only what is not running.
# DISPLAY number: $WORKBENCH_DISPLAY (default :99).
set -euo pipefail

SUDO=""
if [ "$(id -u)" != 0 ]; then SUDO="sudo"; fi

PACKAGES="mono-complete libgdiplus xvfb xauth x11-utils imagemagick gcc libc6-dev openbox"
# --- printing (CUPS, cups-pdf): packages added by the printer part ---
PACKAGES="$PACKAGES cups cups-client printer-driver-cups-pdf poppler-utils"

missing=""
for p in $PACKAGES; do
  dpkg-query -W -f='${Status}' "$p" 2>/dev/null | grep -q "install ok installed" || missing="$missing $p"
done
if [ -n "$missing" ]; then
  echo "host.sh: installing$missing"
  export DEBIAN_FRONTEND=noninteractive
  $SUDO apt-get update -qq
  $SUDO apt-get install -y -qq --no-install-recommends $missing >/dev/null
fi

# --- printing (CUPS, cups-pdf): services and one queue per simulated printer, started by the printer part ---
# Each printer of the description (WORKBENCH_PRINTERS or stubs/SimulatedHost/printers.xml) is a CUPS queue of the same
# name printing to PDF (cups-pdf writes the files into ~/PDF of the user who prints).
if ! lpstat -r 2>/dev/null | grep -q "^scheduler is running"; then
  $SUDO cupsd
  for _ in $(seq 1 50); do
    lpstat -r 2>/dev/null | grep -q "^scheduler is running" && break
    sleep 0.2
  done
  lpstat -r 2>/dev/null | grep -q "^scheduler is running" || { echo "host.sh: cupsd did not start" >&2; exit 1; }
fi
printers_xml="${WORKBENCH_PRINTERS:-$(dirname "$0")/SimulatedHost/printers.xml}"
pdf_ppd="$(lpinfo -m 2>/dev/null | awk '/CUPS-PDF/ {print $1; exit}')"
for queue in $(grep -o '<printer name="[^"]*"' "$printers_xml" | sed 's/.*name="\([^"]*\)"/\1/'); do
  if ! lpstat -p "$queue" >/dev/null 2>&1; then
    $SUDO lpadmin -p "$queue" -E -v cups-pdf:/ ${pdf_ppd:+-m "$pdf_ppd"}
  fi
done

# --- what the installer sets, where unset: the Card Samples folder beside the program (bin/CardSamples) ---
csharp -e 'var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Garderio\Workbench");
  if (k.GetValue("CardSamples") == null) k.SetValue("CardSamples", System.IO.Path.GetFullPath("'"$(dirname "$0")"'/../bin/CardSamples"));'

display="${WORKBENCH_DISPLAY:-:99}"
if ! xdpyinfo -display "$display" >/dev/null 2>&1; then
  nohup Xvfb "$display" -screen 0 1280x1024x24 -nolisten tcp >/tmp/xvfb${display#:}.log 2>&1 &
  for _ in $(seq 1 50); do
    xdpyinfo -display "$display" >/dev/null 2>&1 && break
    sleep 0.2
  done
  xdpyinfo -display "$display" >/dev/null 2>&1 || { echo "host.sh: Xvfb did not start on $display" >&2; exit 1; }
fi
# A window manager: Mono hands the keyboard back to a window after a modal dialog only through one.
if ! xprop -display "$display" -root _NET_SUPPORTING_WM_CHECK 2>/dev/null | grep -q "window id"; then
  DISPLAY="$display" nohup openbox >/tmp/openbox${display#:}.log 2>&1 &
  for _ in $(seq 1 50); do
    xprop -display "$display" -root _NET_SUPPORTING_WM_CHECK 2>/dev/null | grep -q "window id" && break
    sleep 0.2
  done
fi
echo "host.sh: ready (DISPLAY=$display)"
