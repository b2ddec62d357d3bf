SELECT datname FROM pg_database WHERE datname = 'QLogs';
