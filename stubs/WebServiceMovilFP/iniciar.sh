#!/usr/bin/env bash
# Starts the WebServiceMovilFP stand-in in the background on the given port (default 8080), waits until it answers,
# and prints its URL. Usage: stubs/WebServiceMovilFP/iniciar.sh [port] [records folder]   (stop it with: kill <pid>)
set -euo pipefail
raiz="$(cd "$(dirname "$0")/../.." && pwd)"
puerto="${1:-8080}"
registros="${2:-$PWD/registros}"
exe="$raiz/artifacts/bin/WebServiceMovilFP/Debug/net48/WebServiceMovilFP.exe"
[ -f "$exe" ] || dotnet build "$raiz/stubs/WebServiceMovilFP/WebServiceMovilFP.csproj" -v q >/dev/null
nohup mono "$exe" "$puerto" "$(dirname "$exe")/datos.json" "$registros" >"$registros.log" 2>&1 &
pid=$!
url="http://127.0.0.1:$puerto/WebServiceMovilFP.asmx"
for _ in $(seq 1 100); do
  if curl -sf "$url" >/dev/null 2>&1; then echo "$url (pid $pid)"; exit 0; fi
  sleep 0.1
done
echo "the stand-in did not answer on $url" >&2
kill "$pid" 2>/dev/null || true
exit 1
