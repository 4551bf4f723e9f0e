#!/usr/bin/env bash
# Starts MariaDB on 127.0.0.1 when it is not running (lower_case_table_names=1, local_infile on)
# and loads the schema, procedures and seed rows of database/*.sql into the database lorririo.
set -e
cd "$(dirname "$0")/.."
cnf=/etc/mysql/mariadb.conf.d/99-lorririo.cnf
if [ ! -f "$cnf" ]; then
  printf '[mysqld]\nbind-address=127.0.0.1\nlower_case_table_names=1\nlocal_infile=1\n' > "$cnf"
fi
start() {
  mkdir -p /run/mysqld && chown mysql:mysql /run/mysqld 2>/dev/null || true
  (service mariadb start || service mysql start) >/dev/null 2>&1 || (mysqld_safe >/dev/null 2>&1 &)
  for i in $(seq 1 60); do mysqladmin ping --silent 2>/dev/null && break; sleep 1; done
}
mysqladmin ping --silent 2>/dev/null || start
# A server started before the settings above were written (e.g. by its own install) restarts.
if [ "$(mysql -uroot -N -e 'SELECT @@lower_case_table_names' 2>/dev/null)" != "1" ]; then
  (service mariadb stop || service mysql stop || mysqladmin -uroot shutdown) >/dev/null 2>&1 || true
  for i in $(seq 1 30); do mysqladmin ping --silent 2>/dev/null || break; sleep 1; done
  start
fi
mysql -uroot <<'SQL'
CREATE DATABASE IF NOT EXISTS lorririo;
CREATE USER IF NOT EXISTS 'lorririo'@'127.0.0.1' IDENTIFIED BY 'lorririo';
CREATE USER IF NOT EXISTS 'lorririo'@'localhost' IDENTIFIED BY 'lorririo';
GRANT ALL PRIVILEGES ON lorririo.* TO 'lorririo'@'127.0.0.1';
GRANT ALL PRIVILEGES ON lorririo.* TO 'lorririo'@'localhost';
FLUSH PRIVILEGES;
SQL
for f in database/*.sql; do mysql -uroot lorririo < "$f"; done
