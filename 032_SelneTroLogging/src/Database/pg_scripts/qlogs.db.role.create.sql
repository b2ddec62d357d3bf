DO $$ BEGIN EXECUTE format('CREATE ROLE %I', '{0}'); END $$;
