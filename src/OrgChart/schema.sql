-- OrgChart: staff / org-chart database (SQLite)
CREATE TABLE admin (id INTEGER PRIMARY KEY, un TEXT, pwd TEXT);
CREATE TABLE employee (id INTEGER PRIMARY KEY, num TEXT, name TEXT, mart TEXT, msrid TEXT, rssj DATETIME);
CREATE TABLE orgchartset (id INTEGER PRIMARY KEY, aid TEXT, cs TEXT);
CREATE TABLE jigou (id INTEGER PRIMARY KEY, name TEXT, addr TEXT);
CREATE TABLE shouka (id INTEGER PRIMARY KEY, enumber TEXT, aid TEXT, cs TEXT);
CREATE TABLE slsz (id INTEGER PRIMARY KEY, mart TEXT, sl INTEGER);
CREATE TABLE tjsj (id INTEGER PRIMARY KEY, name TEXT, kssj DATETIME, jssj DATETIME);
CREATE TABLE xueyuan (id INTEGER PRIMARY KEY, name TEXT, banji TEXT);
CREATE TABLE kecheng (id INTEGER PRIMARY KEY, name TEXT, banji TEXT);
