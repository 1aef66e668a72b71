-- DataAccess: the Employee sample's database (SQLite)
CREATE TABLE Employee (ID INTEGER PRIMARY KEY, Name TEXT, Sex TEXT, Department TEXT, Salary NUMERIC);
