CREATE TABLE IF NOT EXISTS settings (
    name text PRIMARY KEY,
    value text
);
CREATE TABLE IF NOT EXISTS log_entries (
    id bigserial PRIMARY KEY,
    entry_timestamp timestamp NOT NULL,
    entry_level text,
    error_code integer,
    thread text,
    logger text,
    process_host text,
    process_name text,
    process_id text,
    payload text
);
INSERT INTO settings (name, value) VALUES ('version', '0.1') ON CONFLICT (name) DO UPDATE SET value = EXCLUDED.value;
GRANT SELECT ON settings, log_entries TO qlogs_users;
