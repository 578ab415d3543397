#!/usr/bin/env bash
# Starts the services the tests and a local run talk to, in the background. It can be run again:
# a service already running with the same settings is left as it is, one whose settings changed
# is restarted. State, logs and pid files go to $STUBS_RUN_DIR (default /tmp/belriro-stubs).
#   snmpd: SNMP agent (net-snmp) the SNMP tests talk to, configured by the files
#          stubs/snmpd/*.conf, on $SNMPD_ADDRESS (default udp:127.0.0.1:1161).
#   printer1, printer2, printer3: stand-ins for three network printers (net-snmp), configured
#          by stubs/printers/common.conf with printer1.conf, printer2.conf or printer3.conf
#          (another maker), on $PRINTER1_ADDRESS (default udp:127.0.0.1:161),
#          $PRINTER2_ADDRESS (default udp:127.0.0.2:161) and $PRINTER3_ADDRESS (default
#          udp:127.0.0.3:161). Port 161 needs root.
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
run="${STUBS_RUN_DIR:-/tmp/belriro-stubs}"
mkdir -p "$run"

# start_snmpd NAME ADDRESS MODULES CONF...: MODULES is snmpd's -I list of the MIB modules to load
# (empty: all of them); the CONF files are read in the order given.
start_snmpd() {
  local name="$1" address="$2" modules="$3"
  shift 3
  local pidfile="$run/$name.pid" state="$run/$name"
  local wanted
  wanted="$(printf '[snmp] persistentDir %s\n# listening on %s\n# modules: %s\n' "$state" "$address" "$modules"; cat "$@")"
  local pid
  pid="$(cat "$pidfile" 2>/dev/null || true)"
  if [ -n "$pid" ] && kill -0 "$pid" 2>/dev/null; then
    # Running with the same settings: nothing to do. Otherwise it is restarted with the new ones.
    if [ "$wanted" == "$(cat "$run/$name.conf" 2>/dev/null)" ]; then return 0; fi
    kill "$pid"
    for _ in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
  fi
  # createUser lines are turned into keys at start; a fresh state folder keeps them from
  # clashing with the users saved by an earlier run.
  rm -rf "$state" "$run/$name.log"
  mkdir -p "$state"
  printf '%s\n' "$wanted" > "$run/$name.conf"
  MIBS= MIBDIRS="$state" /usr/sbin/snmpd -f -Lf "$run/$name.log" -C -c "$run/$name.conf" \
    ${modules:+-I "$modules"} -p "$pidfile" "$address" </dev/null >/dev/null 2>&1 &
  for _ in $(seq 50); do
    if grep -q "NET-SNMP version" "$run/$name.log" 2>/dev/null; then return 0; fi
    if grep -q "Server Exiting" "$run/$name.log" 2>/dev/null; then break; fi
    sleep 0.1
  done
  echo "snmpd $name did not start on $address; see $run/$name.log" >&2
  return 1
}

start_snmpd snmpd "${SNMPD_ADDRESS:-udp:127.0.0.1:1161}" "" "$here"/snmpd/*.conf

# A printer's agent holds only its own SNMP modules; the printer's objects come from its files.
printer_modules=system_mib,sysORTable,snmp_mib,snmpEngine,snmpMPDStats,usmStats,usmUser,usmConf
printer_modules+=,vacm_vars,vacm_conf,vacm_context,setSerialNo,override
start_snmpd printer1 "${PRINTER1_ADDRESS:-udp:127.0.0.1:161}" "$printer_modules" \
  "$here/printers/common.conf" "$here/printers/printer1.conf"
start_snmpd printer2 "${PRINTER2_ADDRESS:-udp:127.0.0.2:161}" "$printer_modules" \
  "$here/printers/common.conf" "$here/printers/printer2.conf"
start_snmpd printer3 "${PRINTER3_ADDRESS:-udp:127.0.0.3:161}" "$printer_modules" \
  "$here/printers/common.conf" "$here/printers/printer3.conf"
