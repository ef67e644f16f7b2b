#!/usr/bin/env bash
# Starts or stops Dovecot as the POP3 server for the program's mail fetching (see dovecot.conf):
#   bash pop3.sh start [DIR]   user "praxis", password "praxis123", mails go into DIR/mail/praxis/new
#   bash pop3.sh stop [DIR]
# DIR defaults to /tmp/bmx-dovecot.
set -e
dir=${2:-/tmp/bmx-dovecot}
here=$(cd "$(dirname "$0")" && pwd)
case "$1" in
  start)
    [ -f "$dir/dovecot.conf" ] && /usr/sbin/dovecot -c "$dir/dovecot.conf" stop 2>/dev/null && sleep 1
    mkdir -p "$dir/run" "$dir/state" "$dir/mail/praxis/new" "$dir/mail/praxis/cur" "$dir/mail/praxis/tmp"
    chown -R mail:mail "$dir/mail"
    chmod -R 0777 "$dir/mail"
    echo 'praxis:{PLAIN}praxis123' > "$dir/passwd"
    sed "s#@DIR@#$dir#g" "$here/dovecot.conf" > "$dir/dovecot.conf"
    /usr/sbin/dovecot -c "$dir/dovecot.conf"
    ;;
  stop)
    /usr/sbin/dovecot -c "$dir/dovecot.conf" stop 2>/dev/null || true
    ;;
  *)
    echo "usage: pop3.sh start|stop [DIR]" >&2
    exit 2
    ;;
esac
