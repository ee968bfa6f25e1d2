#!/usr/bin/env bash
# Installs and starts what the back end needs on this machine: MariaDB with its database, user and
# schema, and the mail stand-in (stubs/mailserver.sh).
set -euo pipefail
cd "$(dirname "$0")/.."

packages="mariadb-server python3-aiosmtpd openssl ca-certificates"
if ! dpkg -s $packages >/dev/null 2>&1; then
  apt-get update
  DEBIAN_FRONTEND=noninteractive apt-get install -y $packages
fi
if ! mariadb-admin ping >/dev/null 2>&1; then
  service mariadb start
fi
mariadb -e "CREATE DATABASE IF NOT EXISTS melvorix;
  CREATE USER IF NOT EXISTS 'melvorix'@'localhost' IDENTIFIED BY 'melvorix';
  GRANT ALL ON melvorix.* TO 'melvorix'@'localhost';"
mariadb melvorix < src/schema.sql
bash stubs/mailserver.sh
