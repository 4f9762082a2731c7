#!/usr/bin/env bash
# Starts ERPU_Upgrade.exe under Mono (MONO_IOMAP=all) together with the stand-ins it needs:
# the SQL Server stand-in (127.0.0.1:$SQL_PORT, login sa / $DB_PASSWORD) and the update server,
# update web service and certify API stand-in (127.0.0.1:$UPDATE_PORT). Run data goes to .run/.
set -euo pipefail
root=$(cd "$(dirname "$0")" && pwd)
bin="$root/001_MelraliaERPiU/bin/Debug/net48"
run="$root/.run"
SQL_PORT=${SQL_PORT:-14330}
UPDATE_PORT=${UPDATE_PORT:-8090}
DB_PASSWORD=${DB_PASSWORD:-erpiu}
mkdir -p "$run/ERP-U" "$run/C:" "$run/c:"
[ -f "$bin/ERPU_Upgrade.exe" ] || dotnet build "$root/ERPiU.sln" -nologo -v q

python3 "$root/stubs/sqlserver/sqlserver_standin.py" --port "$SQL_PORT" --user sa --password "$DB_PASSWORD" \
  --db "$run/neoe.sqlite" --log "$run/sqlserver.log" > "$run/sqlserver.out" &
python3 "$root/stubs/updateserver/update_server.py" --port "$UPDATE_PORT" --record "$run/updateservice.log" > "$run/updateserver.out" &
trap 'kill $(jobs -p) 2>/dev/null' EXIT
for out in sqlserver updateserver; do
  for i in $(seq 50); do grep -q listening "$run/$out.out" 2>/dev/null && break; sleep 0.2; done
done

# What Windows and a first install would have: the update service address in the program's config,
# the Run registry key, C:\dzdw.config (read as C:/dzdw.config under the working folder, and as
# c:/dzdw.config by the UI update), and a first settings file pointing the update server and the
# install folder at this machine.
python3 - "$bin" "$run" "$UPDATE_PORT" <<'PY'
import os, re, sys
bin, run, port = sys.argv[1:]
cfg = os.path.join(bin, "ERPU_Upgrade.exe.config")
url = "http://127.0.0.1:%s/ERPUUpdate2/ERPUUpdateService.asmx" % port
text = re.sub(r'\s*<appSettings>.*?</appSettings>', '', open(cfg).read(), flags=re.S)
text = text.replace("</configuration>", '  <appSettings>\n    <add key="ERPUUpdateServiceUrl" value="%s" />\n  </appSettings>\n</configuration>' % url)
open(cfg, "w").write(text)
for drive in ("C:", "c:"):
    with open(os.path.join(run, drive, "dzdw.config"), "w") as f:
        f.write('<configuration><appSettings><add key="AppPath" value="%s"/></appSettings></configuration>\n' % os.path.join(run, "ERP-U"))
setting = os.path.join(bin, "ERPU_Upgrade.setting.xml")
if not os.path.exists(setting):
    with open(setting, "w") as f:
        f.write("<Setting><UpdateServer>http://127.0.0.1:%s/ERPU</UpdateServer><DownPath>%s</DownPath></Setting>\n" % (port, os.path.join(run, "ERP-U")))
PY
# File.Exists does not map a relative "C:\dzdw.config" under MONO_IOMAP: give that name too.
ln -sf "C:/dzdw.config" "$run/C:\\dzdw.config"
csharp -e 'Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"Software\Microsoft\Windows\CurrentVersion\Run").Close();' >/dev/null

cd "$run"
MONO_IOMAP=all mono "$bin/ERPU_Upgrade.exe" "$@"
