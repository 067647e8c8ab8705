-- afrad on the SQL Server stand-in: the personnel database that the salary strip reads.
CREATE TABLE per_main_info (emp_no INTEGER, emp_nam TEXT, job_title_nam TEXT, degree INTEGER, levl INTEGER, salary NUMERIC, all_salary NUMERIC, end_salary NUMERIC, emp_del INTEGER DEFAULT 0);
CREATE TABLE motiv_cut_class (class_id INTEGER, class_nam TEXT, class_type INTEGER, ord INTEGER);
CREATE TABLE sal_mot_cut (emp_no INTEGER, class_id INTEGER, mc_type INTEGER, mc_money NUMERIC);
CREATE TABLE stop_sal (emp_no INTEGER);
INSERT INTO per_main_info VALUES (1, 'احمد محمد علي الجبوري', 'مهندس', 7, 3, 308000, 466600, 435800, 0);
INSERT INTO per_main_info VALUES (2, 'زينب حسن كاظم العبيدي', 'محاسب', 6, 1, 362000, 633500, 597300, 0);
INSERT INTO motiv_cut_class VALUES (1, 'مخصصات الشهادة', 2, 1);
INSERT INTO motiv_cut_class VALUES (2, 'مخصصات الاطفال', 2, 2);
INSERT INTO motiv_cut_class VALUES (3, 'التقاعد', 1, 3);
INSERT INTO sal_mot_cut VALUES (1, 1, 1, 138600);
INSERT INTO sal_mot_cut VALUES (1, 2, 1, 20000);
INSERT INTO sal_mot_cut VALUES (1, 3, 1, 30800);
INSERT INTO sal_mot_cut VALUES (2, 1, 1, 271500);
INSERT INTO sal_mot_cut VALUES (2, 3, 1, 36200);
