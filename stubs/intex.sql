-- Stand-in for the INTEX Oracle database: just the tables and columns the ABPR query reads,
-- and the function to_number, which MariaDB lacks.
DROP DATABASE IF EXISTS intex;
CREATE DATABASE intex CHARACTER SET utf8mb4;
USE intex;

CREATE TABLE abpr (
  armandant CHAR(2), araufkrs CHAR(2), arauflfd CHAR(6), araufpos CHAR(3), arafolge CHAR(3),
  arwert DECIMAL(15), armrkm1 CHAR(3), armwert1 DECIMAL(15), armrkm2 CHAR(3), armwert2 DECIMAL(15)
);
CREATE TABLE abpos (
  abpmandant CHAR(2), abpaufkrs CHAR(2), abpauflfd CHAR(6), abpaufpos CHAR(3), abpneudat DECIMAL(8),
  abperlkz CHAR(1), abpgessta CHAR(2), abpart CHAR(20), abpfarbe CHAR(10), abpvar CHAR(3)
);
CREATE TABLE abfolge (
  abfmandant CHAR(2), abfaufkrs CHAR(2), abfauflfd CHAR(6), abfaufpos CHAR(3), abfliefnr CHAR(8)
);
-- INTEX keeps the GB2312 bytes of Chinese names in a Latin-1 column.
CREATE TABLE liefdat (
  lsmandant CHAR(2), lsliefnr CHAR(8), lsname1 VARCHAR(40) CHARACTER SET latin1
);

CREATE FUNCTION to_number(text VARCHAR(40)) RETURNS DOUBLE DETERMINISTIC RETURN text + 0;

CREATE OR REPLACE USER 'intex'@'%' IDENTIFIED BY 'intex';
GRANT ALL ON intex.* TO 'intex'@'%';
