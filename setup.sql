CREATE DATABASE IF NOT EXISTS privobex;
GRANT ALL ON privobex.* TO privobex@localhost IDENTIFIED BY 'privobex';
CREATE OR REPLACE PROCEDURE privobex.one() SELECT 1;
