-- Copier: copier / office-machine service database (SQLite); dates are 'yyyy-MM-dd' text
CREATE TABLE d_area (Code TEXT PRIMARY KEY, Name TEXT);
CREATE TABLE d_machModel (Code TEXT PRIMARY KEY, Name TEXT, producer TEXT);
CREATE TABLE d_customerTrouble (troubleCode TEXT, troubleName TEXT, machModel TEXT);
CREATE TABLE d_partVsConsume (partVsConsumeCode TEXT, name TEXT, partOrConsume TEXT, producer TEXT);
CREATE TABLE t_customer (customID INTEGER PRIMARY KEY, customName TEXT, customShortName TEXT, customAddr TEXT, customCode TEXT,
  areaCode TEXT, linkman TEXT, phone TEXT, mobile TEXT, fax TEXT, email TEXT);
CREATE TABLE t_linkman (linkmanID INTEGER PRIMARY KEY, customID INTEGER, linkmanName TEXT, phone TEXT);
CREATE TABLE t_servicePers (servicePersID INTEGER PRIMARY KEY, servicePersName TEXT, isDimission INTEGER);
CREATE TABLE t_machine (machineID INTEGER PRIMARY KEY, customID INTEGER, machModel TEXT, machineNo TEXT, setPlace TEXT,
  buyDate TEXT, bxEndDate TEXT);
CREATE TABLE t_contract (contractID INTEGER PRIMARY KEY, customID INTEGER, machineID INTEGER, contractNo TEXT, beginDate TEXT, endDate TEXT);
CREATE TABLE t_mgContract (mgContractID INTEGER PRIMARY KEY, contractID INTEGER, jsDate TEXT);
CREATE TABLE t_dqCheck (dqCheckID INTEGER PRIMARY KEY, machineID INTEGER, checkDate TEXT);
CREATE TABLE t_customerDataPipeIn (customerDataPipeInID INTEGER PRIMARY KEY, customName TEXT, customShortName TEXT, customAddress TEXT,
  customCode TEXT, linkmanName TEXT, linkmanPhone TEXT, servicePers TEXT, producer TEXT, machModel TEXT, machineNo TEXT, setPlace TEXT,
  buyDate TEXT, bxEndDate TEXT);
