#!/usr/bin/env bash
# Stand-in for the installer package's registry step: writes into Mono's registry the product
# mode value that CommonUtil.GetMode reads ("BelriRo Proxy" means proxy mode), or removes it for
# normal mode. The key is taken from CommonUtil.GetMode's own source, so both always agree.
#   stubs/product-mode.sh proxy | normal | show
set -euo pipefail
root="$(cd "$(dirname "$0")/.." && pwd)"
key="$(grep -o 'bit64 ? "[^"]*" : "[^"]*"' "$root/BelriRo.Utils/APPLib/Ini/CommonUtil.cs")"
case "${1:-}" in
  proxy) action='k.SetValue("Product Mode", "BelriRo Proxy");' ;;
  normal) action='k.DeleteValue("Product Mode", false);' ;;
  show) action='' ;;
  *) echo "usage: $0 proxy|normal|show" >&2; exit 2 ;;
esac
csharp -e "var bit64 = System.Environment.Is64BitOperatingSystem;
var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey($key);
$action
print(k.GetValue(\"Product Mode\") ?? \"(normal)\");
k.Close();"
