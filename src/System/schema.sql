-- Copier: copier / office-machine service database (SQLite); dates are 'yyyy-MM-dd' text
CREATE TABLE d_area (Code TEXT PRIMARY KEY, Name TEXT);
CREATE TABLE d_machModel (Code TEXT PRIMARY KEY, Name TEXT, producer TEXT);
CREATE TABLE d_customerTrouble (troubleCode TEXT, troubleName TEXT, machModel TEXT);
CREATE TABLE d_partVsConsume (partVsConsumeCode TEXT, name TEXT, partOrConsume TEXT, producer TEXT);
CREATE TABLE t_customer (customID INTEGER PRIMARY KEY, customName TEXT, customAddr TEXT, linkman TEXT, phone TEXT);
CREATE TABLE t_linkman (customID INTEGER, linkmanName TEXT, phone TEXT);
CREATE TABLE t_servicePers (servicePersName TEXT, isDimission INTEGER);
CREATE TABLE t_machine (customID INTEGER, machModel TEXT, machineNo TEXT, bxEndDate TEXT);
CREATE TABLE t_contract (endDate TEXT);
CREATE TABLE t_mgContract (jsDate TEXT);
CREATE TABLE t_dqCheck (checkDate TEXT);
CREATE TABLE t_customerDataPipeIn (customerDataPipeInID INTEGER PRIMARY KEY, customName TEXT, customShortName TEXT, customAddress TEXT,
  customCode TEXT, linkmanName TEXT, linkmanPhone TEXT, servicePers TEXT, producer TEXT, machModel TEXT, machineNo TEXT, setPlace TEXT,
  buyDate TEXT, bxEndDate TEXT);
