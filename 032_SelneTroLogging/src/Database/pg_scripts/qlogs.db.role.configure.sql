DO $$ BEGIN EXECUTE format('ALTER ROLE %I WITH LOGIN PASSWORD %L', '{0}', '{1}'); EXECUTE format('GRANT qlogs_users TO %I', '{0}'); END $$;
