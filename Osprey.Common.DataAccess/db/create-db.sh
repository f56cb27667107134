#!/bin/sh
# Creates the Osprey Light server database (Firebird 3) from OspreyLightDb.sql beside this script.
# Usage: create-db.sh [database file]   (default /var/lib/firebird/3.0/data/OspreyLightDb.fdb)
# The SYSDBA password is read from /etc/firebird/3.0/SYSDBA.password unless ISC_PASSWORD is set.
set -e
DB="${1:-/var/lib/firebird/3.0/data/OspreyLightDb.fdb}"
HERE="$(cd "$(dirname "$0")" && pwd)"
if [ -z "$ISC_PASSWORD" ] && [ -r /etc/firebird/3.0/SYSDBA.password ]; then
    . /etc/firebird/3.0/SYSDBA.password
fi
ISC_USER="${ISC_USER:-SYSDBA}"
echo "CREATE DATABASE '127.0.0.1:$DB' USER '$ISC_USER' PASSWORD '$ISC_PASSWORD' PAGE_SIZE 16384 DEFAULT CHARACTER SET UTF8;" > /tmp/osprey-create-db.$$.sql
isql-fb -q -b -i /tmp/osprey-create-db.$$.sql
rm -f /tmp/osprey-create-db.$$.sql
isql-fb -q -b -user "$ISC_USER" -password "$ISC_PASSWORD" -i "$HERE/OspreyLightDb.sql" "127.0.0.1:$DB"
echo "Created $DB"
