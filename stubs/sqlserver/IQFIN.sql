-- IQFIN on the SQL Server stand-in: the central copy of the employees that the server reports read.
CREATE TABLE main_info (emp_no INTEGER, usr_id INTEGER, emp_nam TEXT, end_salary NUMERIC);
INSERT INTO main_info VALUES (1, 1, 'احمد محمد علي الجبوري', 435800);
INSERT INTO main_info VALUES (2, 1, 'زينب حسن كاظم العبيدي', 597300);
INSERT INTO main_info VALUES (3, 2, 'علي كريم حسين الزبيدي', 512000);
