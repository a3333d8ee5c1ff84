#!/usr/bin/env bash
# Starts MariaDB on 127.0.0.1 (when it is not running yet) and creates the WeltaZo database afresh from
# the schema in this folder, with the user that dsConnection0101 names
# ("Provider=SQLOLEDB;server=127.0.0.1;database=WeltaZo;User ID=weltazo;Password=weltazo;").
# Runs as root or through sudo. WELTAZO_DB, WELTAZO_DB_USER and WELTAZO_DB_PASSWORD change the names.
set -euo pipefail
cd "$(dirname "$0")"
SUDO=""; [ "$(id -u)" = 0 ] || SUDO=sudo
DB=${WELTAZO_DB:-WeltaZo}
DBUSER=${WELTAZO_DB_USER:-weltazo}
DBPASSWORD=${WELTAZO_DB_PASSWORD:-weltazo}

# A server started with other settings (as the package's install may do) is stopped and started anew.
if $SUDO mariadb-admin ping >/dev/null 2>&1 && [ "$($SUDO mariadb -N -e 'SELECT @@lower_case_table_names')" != 1 ]; then
    $SUDO mariadb-admin shutdown
fi
if ! $SUDO mariadb-admin ping >/dev/null 2>&1; then
    $SUDO mkdir -p /run/mysqld
    $SUDO chown mysql:mysql /run/mysqld
    # Table names and aliases are matched without regard to case, as SQL Server does; backslashes in
    # string literals are plain characters, as in T-SQL.
    $SUDO sh -c 'nohup mariadbd-safe --user=mysql --bind-address=127.0.0.1 --lower-case-table-names=1 \
        --sql-mode=STRICT_TRANS_TABLES,ERROR_FOR_DIVISION_BY_ZERO,NO_ENGINE_SUBSTITUTION,NO_BACKSLASH_ESCAPES \
        --log-bin-trust-function-creators=1 >/dev/null 2>&1 &'
    for _ in $(seq 60); do
        $SUDO mariadb-admin ping >/dev/null 2>&1 && break
        sleep 1
    done
fi

$SUDO mariadb <<SQL
DROP DATABASE IF EXISTS \`$DB\`;
CREATE DATABASE \`$DB\` CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS '$DBUSER'@'127.0.0.1' IDENTIFIED BY '$DBPASSWORD';
CREATE USER IF NOT EXISTS '$DBUSER'@'localhost' IDENTIFIED BY '$DBPASSWORD';
GRANT ALL PRIVILEGES ON \`$DB\`.* TO '$DBUSER'@'127.0.0.1', '$DBUSER'@'localhost';
GRANT SELECT ON mysql.proc TO '$DBUSER'@'127.0.0.1', '$DBUSER'@'localhost';
SQL

# Tables and views first, then the procedures, then the seed rows.
for f in schema/*.sql; do
    [ -e "$f" ] || continue
    $SUDO mariadb "$DB" < "$f"
done
echo "MariaDB is up on 127.0.0.1:3306 with database $DB"
