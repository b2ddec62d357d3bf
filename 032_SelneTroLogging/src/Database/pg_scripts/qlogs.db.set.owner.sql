ALTER DATABASE "QLogs" OWNER TO qlogs_writer;
GRANT CONNECT ON DATABASE "QLogs" TO qlogs_users;
