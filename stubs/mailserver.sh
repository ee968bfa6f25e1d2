#!/usr/bin/env bash
# Starts the mail stand-in (mailserver.py) on localhost:587 when it isn't running already: makes a
# self-signed certificate for localhost the first time, and adds it to the system's trust store.
set -euo pipefail
cd "$(dirname "$0")"
listening() { (exec 3<>/dev/tcp/localhost/587) 2>/dev/null; }
listening && exit 0

mkdir -p mail
if [ ! -f mail/localhost.crt ]; then
  openssl req -x509 -newkey rsa:2048 -nodes -days 3650 -subj /CN=localhost -addext subjectAltName=DNS:localhost \
    -keyout mail/localhost.key -out mail/localhost.crt 2>/dev/null
fi
if ! cmp -s mail/localhost.crt /usr/local/share/ca-certificates/melvorix-mail-stand-in.crt; then
  cp mail/localhost.crt /usr/local/share/ca-certificates/melvorix-mail-stand-in.crt
  update-ca-certificates >/dev/null 2>&1
fi
setsid nohup /usr/bin/python3 mailserver.py </dev/null >>mail/server.log 2>&1 &
for _ in $(seq 50); do listening && exit 0; sleep 0.2; done
echo "the mail stand-in did not start: see stubs/mail/server.log" >&2
exit 1
