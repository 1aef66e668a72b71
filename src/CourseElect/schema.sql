-- CourseElect: course-selection / training-school database (SQLite)
CREATE TABLE T_school (schoolID INTEGER PRIMARY KEY, schoolName TEXT);
CREATE TABLE T_series (seriesID INTEGER PRIMARY KEY, seriesName TEXT, schoolID INTEGER);
CREATE TABLE T_class (classID INTEGER PRIMARY KEY, className TEXT, seriesID INTEGER, classIntro TEXT);
CREATE TABLE T_status (statusID INTEGER PRIMARY KEY, statusName TEXT);
CREATE TABLE T_eduLevel (edID INTEGER PRIMARY KEY, edName TEXT);
CREATE TABLE T_year (yearID INTEGER PRIMARY KEY, yearName TEXT);
CREATE TABLE T_grade (gradeID INTEGER PRIMARY KEY, yearID INTEGER, classID INTEGER, gradeName TEXT);
CREATE TABLE T_admin (adminID INTEGER PRIMARY KEY, adminName TEXT, adminPwd TEXT, adminRealName TEXT, adminEmail TEXT, adminTel TEXT, adminIP TEXT);
CREATE TABLE T_term (termID INTEGER PRIMARY KEY, termName TEXT, termBeginTime TEXT, termEndTime TEXT, termOrder INTEGER, termInuse INTEGER DEFAULT 0);
CREATE TABLE T_lesson (lsID INTEGER PRIMARY KEY, lsName TEXT, lsNum TEXT, lsIntro TEXT, lsCredits INTEGER, lsPrice NUMERIC, lsLength INTEGER, addDate TEXT, lsExpLength INTEGER);
CREATE TABLE T_teacher (tcID INTEGER PRIMARY KEY, tcName TEXT, tcPwd TEXT, tcRealName TEXT, tcTitle TEXT, edID INTEGER, classID INTEGER,
  tcPhone TEXT, tcMobile TEXT, tcEmail TEXT, tcAddress TEXT, tcResearch TEXT, tcResume TEXT, tcRegDate TEXT, tcLastlogin TEXT,
  tcLoginTimes INTEGER DEFAULT 0, tcLastIP TEXT, tcGender TEXT, statusID INTEGER);
CREATE TABLE T_student (stID INTEGER PRIMARY KEY, stName TEXT, stPwd TEXT, stRealName TEXT, classID INTEGER, statusID INTEGER,
  stLastIP TEXT, stLoginTimes INTEGER DEFAULT 0, stLastlogin TEXT);
CREATE TABLE T_lessonOpen (loID INTEGER PRIMARY KEY, lsID INTEGER, classID INTEGER, tcID INTEGER, openDate TEXT, courswwareURL TEXT,
  commentURL TEXT, experimentURL TEXT, textURL TEXT, practiceURL TEXT, examURL TEXT, indexURL TEXT, lsIndex TEXT, JPKCname TEXT,
  picURL TEXT, termID INTEGER);
CREATE TABLE T_elect (electID INTEGER PRIMARY KEY, stID INTEGER, loID INTEGER, authorized INTEGER DEFAULT 0, electDate TEXT,
  performance TEXT, experimentScore TEXT, experimentDescription TEXT, practiceScore TEXT, practiceDescription TEXT, comment TEXT, score TEXT);
CREATE TABLE cUserInfo (U_ID INTEGER PRIMARY KEY, U_Name TEXT, U_Pwd TEXT);

CREATE VIEW V_ShowClassIntro AS
  SELECT c.classID, c.className, c.classIntro, se.seriesName, sc.schoolName
  FROM T_class c LEFT JOIN T_series se ON c.seriesID = se.seriesID LEFT JOIN T_school sc ON se.schoolID = sc.schoolID;
CREATE VIEW V_teacherInf AS
  SELECT t.tcID, t.tcRealName, t.tcTitle, t.tcGender, t.tcEmail, t.tcPhone, t.tcResearch, t.tcResume, c.className
  FROM T_teacher t LEFT JOIN T_class c ON t.classID = c.classID;
CREATE VIEW V_lo AS
  SELECT o.loID, o.lsID, l.lsName, l.lsNum, o.classID, c.className, o.tcID, t.tcRealName, o.termID, m.termName, o.JPKCname
  FROM T_lessonOpen o JOIN T_lesson l ON o.lsID = l.lsID LEFT JOIN T_class c ON o.classID = c.classID
  LEFT JOIN T_teacher t ON o.tcID = t.tcID LEFT JOIN T_term m ON o.termID = m.termID;
CREATE VIEW V_l_lo_tc AS
  SELECT o.loID, l.lsNum, l.lsName, o.JPKCname, l.lsCredits, o.indexURL, l.lsID, t.tcRealName
  FROM T_lessonOpen o JOIN T_lesson l ON o.lsID = l.lsID LEFT JOIN T_teacher t ON o.tcID = t.tcID;
CREATE VIEW V_t_lo AS
  SELECT o.tcID, o.loID, l.lsName, l.lsNum, c.className, m.termName
  FROM T_lessonOpen o JOIN T_lesson l ON o.lsID = l.lsID LEFT JOIN T_class c ON o.classID = c.classID LEFT JOIN T_term m ON o.termID = m.termID;
CREATE VIEW V_showlesson AS
  SELECT o.loID, l.lsName, l.lsNum, l.lsIntro, l.lsCredits, l.lsLength, l.lsExpLength, t.tcRealName, c.className, m.termName,
    o.JPKCname, o.indexURL, o.picURL
  FROM T_lessonOpen o JOIN T_lesson l ON o.lsID = l.lsID LEFT JOIN T_teacher t ON o.tcID = t.tcID
  LEFT JOIN T_class c ON o.classID = c.classID LEFT JOIN T_term m ON o.termID = m.termID;
CREATE VIEW V_EL AS
  SELECT e.electID, e.stID, s.stName, s.stRealName, e.loID, l.lsName, l.lsNum, t.tcRealName, m.termName, e.authorized, e.electDate
  FROM T_elect e JOIN T_student s ON e.stID = s.stID JOIN T_lessonOpen o ON e.loID = o.loID JOIN T_lesson l ON o.lsID = l.lsID
  LEFT JOIN T_teacher t ON o.tcID = t.tcID LEFT JOIN T_term m ON o.termID = m.termID;
CREATE VIEW V_lostu AS
  SELECT e.electID, e.loID, e.stID, s.stName, s.stRealName, l.lsName, l.lsNum, e.authorized, e.performance, e.experimentScore,
    e.experimentDescription, e.practiceScore, e.practiceDescription, e.comment, e.score
  FROM T_elect e JOIN T_student s ON e.stID = s.stID JOIN T_lessonOpen o ON e.loID = o.loID JOIN T_lesson l ON o.lsID = l.lsID;
