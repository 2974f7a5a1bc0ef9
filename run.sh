#!/usr/bin/env bash
# One command for the whole project:
#   ./run.sh start  installs what is missing, builds, creates the database when it is missing,
#                   starts MariaDB, the licence/access stand-in, fastcgi-mono-server4 and nginx,
#                   and serves the site at http://127.0.0.1:8080/ until stopped (Ctrl-C)
#   ./run.sh test   the same on a scratch copy of the site with the tests' sign-in page, then the tests
#   ./run.sh build  installs what is missing and builds everything
set -euo pipefail
cd "$(dirname "$0")"
ROOT=$(pwd)
SITE="$ROOT/LicenseAuthorisation/site"
XUNIT="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
RUN=/tmp/timeattendance
MAIL=/var/tmp/timeattendance-mail
EXPORT=/var/tmp/timeattendance-export

install() {
  local missing=""
  command -v mono >/dev/null || missing="$missing mono-complete"
  command -v fastcgi-mono-server4 >/dev/null || missing="$missing mono-fastcgi-server4"
  command -v nginx >/dev/null || missing="$missing nginx-light"
  command -v mariadbd >/dev/null || missing="$missing mariadb-server"
  if [ -n "$missing" ]; then
    apt-get update -qq
    DEBIAN_FRONTEND=noninteractive apt-get install -y -qq $missing >/dev/null
  fi
}

build() {
  dotnet build TimeAttendance.slnx -nologo -v q
}

database() {
  service mariadb start >/dev/null
  if ! mariadb -e "USE timeattendance" 2>/dev/null; then
    mariadb -e "CREATE DATABASE timeattendance CHARACTER SET utf8mb4;
      CREATE USER IF NOT EXISTS 'ta'@'127.0.0.1' IDENTIFIED BY 'ta';
      CREATE USER IF NOT EXISTS 'ta'@'localhost' IDENTIFIED BY 'ta';
      GRANT ALL ON timeattendance.* TO 'ta'@'127.0.0.1'; GRANT ALL ON timeattendance.* TO 'ta'@'localhost';"
    mariadb timeattendance < LicenseAuthorisation/db/schema.sql
    mariadb timeattendance < LicenseAuthorisation/db/seed.sql
  fi
}

stop() {
  for pidfile in "$RUN"/*.pid; do
    [ -f "$pidfile" ] && kill "$(cat "$pidfile")" 2>/dev/null || true
    rm -f "$pidfile"
  done
}

# Starts the stand-in, the FastCGI server on the given site folder and nginx in front of it.
serve() {
  local site=$1
  mkdir -p "$RUN" "$MAIL" "$EXPORT"
  stop
  mono stubs/LicenseService/bin/LicenseService.exe http://127.0.0.1:8091/ > "$RUN/licenseservice.log" 2>&1 &
  echo $! > "$RUN/licenseservice.pid"
  MONO_IOMAP=all fastcgi-mono-server4 /applications=/:"$site" /socket=tcp:127.0.0.1:9000 \
    > "$RUN/fastcgi.log" 2>&1 &
  echo $! > "$RUN/fastcgi.pid"
  cat > "$RUN/nginx.conf" <<NGINX
worker_processes 1;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $RUN/nginx-access.log;
  client_body_temp_path $RUN/body;
  fastcgi_temp_path $RUN/fastcgi_temp;
  server {
    listen 127.0.0.1:8080;
    root $site;
    location / {
      include /etc/nginx/fastcgi_params;
      fastcgi_param PATH_INFO "";
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_pass 127.0.0.1:9000;
    }
  }
}
NGINX
  nginx -c "$RUN/nginx.conf"
  for i in $(seq 1 60); do
    curl -sf -o /dev/null http://127.0.0.1:8080/AdminLogin.aspx && return 0
    sleep 2
  done
  echo "the site did not answer; see $RUN/fastcgi.log" >&2
  return 1
}

# Serves a scratch copy of the site that also holds the tests' own sign-in page.
serve_tests() {
  local scratch="$RUN/site-test"
  rm -rf "$scratch"; mkdir -p "$RUN"
  cp -r "$SITE" "$scratch"
  cp tests/site/* "$scratch/"
  serve "$scratch"
}

run_tests() {
  local out="$RUN/tests.txt"
  serve_tests
  set +e
  SITE_URL=http://127.0.0.1:8080/ MAIL_DIR="$MAIL" mono "$XUNIT" tests/bin/Tests.dll -noshadow 2>&1 | tee "$out"
  local rc=${PIPESTATUS[0]}
  set -e
  stop
  # The plain closing line: N passed, N failed.
  sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' "$out" | tail -1 |
    awk '{ print ($1 - $2 - $3 - $4) " passed, " ($2 + $3) " failed, " $4 " skipped" }'
  return $rc
}

case "${1:-}" in
  build) install; build ;;
  start) install; build; database; serve "$SITE"; echo "Serving http://127.0.0.1:8080/ (Ctrl-C stops)"; trap 'stop; exit 0' INT TERM; while true; do sleep 3600; done ;;
  test) install; build; database; run_tests ;;
  serve-tests) database; serve_tests ;;
  stop) stop ;;
  *) echo "usage: ./run.sh start|test|build|stop"; exit 1 ;;
esac
