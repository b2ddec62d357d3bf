DO $$ BEGIN EXECUTE format('ALTER DATABASE %I RENAME TO %I', 'QLogs', 'QLogs_' || to_char(clock_timestamp(), 'YYYYMMDD_HH24MISS_US')); END $$;
