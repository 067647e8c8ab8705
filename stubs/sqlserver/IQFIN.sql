-- IQFIN on the SQL Server stand-in: the central copy of the employees that the server reports read,
-- and the changes that the download (gfromserver) sends, each with the time it was made.
CREATE TABLE main_info (emp_no INTEGER, usr_id INTEGER, emp_nam TEXT, end_salary NUMERIC);
INSERT INTO main_info VALUES (1, 1, 'احمد محمد علي الجبوري', 435800);
INSERT INTO main_info VALUES (2, 1, 'زينب حسن كاظم العبيدي', 597300);
INSERT INTO main_info VALUES (3, 2, 'علي كريم حسين الزبيدي', 512000);
CREATE TABLE changes (rec_id INTEGER PRIMARY KEY, usr_id INTEGER, instr TEXT, modf_da TEXT DEFAULT (datetime('now', 'localtime')));
