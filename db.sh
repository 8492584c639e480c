#!/usr/bin/env bash
# Starts PostgreSQL 15 when it is down and creates TestUI's login role (name and password as in
# src/App.config) when it is missing.
set -e
pg_ctlcluster 15 main status >/dev/null 2>&1 || pg_ctlcluster 15 main start
if ! su postgres -c "psql -tAc \"SELECT 1 FROM pg_roles WHERE rolname = 'testui'\"" | grep -q 1; then
    su postgres -c "psql -q -c \"CREATE ROLE testui LOGIN CREATEDB PASSWORD 'testui'\""
fi
