-- BELNORIA on the SQL Server stand-in: the tables that the offices' uploads go to.
CREATE TABLE main_info (emp_no, usr_id, emp_nam, nam1, nam2, nam3, nam4, main_no, sex_no, birth_dat, mar_status, child_no, hsb_emp, emp_typ, emp_stut, iban, swft_cod, pay_id, Currency, r_type, grop_id, pos_id, salary, salary1, mot_sum, cut_sum, all_salary, end_salary, stop_sal, events, job_id, cert_no, deg_id, lev_id, levl_c, upgrad_da, nxtupg_da, monupg, diff_sal, own_usr);
CREATE TABLE count_dtalis (id_sal, emp_no, usr_id, cod_id, mc_money, orgn_mony, tab_no, stop_cod, descrp, own_usr);
