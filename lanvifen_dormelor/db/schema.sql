-- Tables that lanvifen_dormelor reads and writes in the shared database (PostgreSQL standing in for
-- SQL Anywhere). Column types follow the program's reads: long -> integer, longlong -> bigint,
-- string -> varchar/text, date -> date,
-- blob -> bytea. Safe to run again.

-- A request queued by the calling program; the answer is written back into the same row
-- (resp_msg is a blob column: pm_document writes it with UPDATEBLOB, the others with text).
CREATE TABLE IF NOT EXISTS mycn_msg (
	key_msg     integer PRIMARY KEY,
	key_user    integer,
	type_msg    varchar(20),
	requ_msg    text,
	code_gri    varchar(20),
	file_msg    varchar(255),
	stat_msg    varchar(10),
	resp_msg    bytea,
	numdoc_msg  bigint,
	typdoc_msg  varchar(20),
	refe_msg    varchar(50)
);

-- The care provider sending for a user: identity, organisation and mandate.
CREATE TABLE IF NOT EXISTS mycn_users (
	key_user        integer PRIMARY KEY,
	nihii_mycn      varchar(20),
	mand_mycn       varchar(20),
	org_mycn        varchar(20),
	orgtype_mycn    varchar(20),
	orgstype_mycn   varchar(20),
	mandtype_mycn   varchar(20),
	mandstype_mycn  varchar(20)
);

-- Documents seen in the mailbox, one row per document number and grid code.
CREATE TABLE IF NOT EXISTS mycn_mailbox (
	key_mai     integer PRIMARY KEY,
	code_gri    varchar(20),
	numdoc_mai  bigint,
	stat_mai    varchar(20),
	date_mai    date
);

-- Details of a document answer (one row per entry of the answer).
CREATE TABLE IF NOT EXISTS mycn_msg_det (
	key_msg     integer,
	inde_msd    integer,
	numdoc_msd  bigint,
	typdoc_msd  varchar(20),
	resp_msd    text,
	memo_msd    text
);

-- The patient of a Katz assessment (dw_print).
CREATE TABLE IF NOT EXISTS patient (
	code_pat    varchar(20) PRIMARY KEY,
	pat_sex     varchar(1),
	pat_home    varchar(1),
	pat_adrt    varchar(100),
	code_cpt    varchar(10),
	loc_libt    varchar(50)
);

-- A Katz assessment, found by its number (the last 6 characters of requ_msg); dw_print reads it
-- with its patient and writes the address back.
CREATE TABLE IF NOT EXISTS katz (
	kat_num      varchar(6) PRIMARY KEY,
	code_pat     varchar(20),
	code_med     varchar(20),
	kat_type     varchar(1),
	kat_pmat     varchar(13),
	code_org     varchar(3),
	kat_iagr     varchar(3),
	kat_res      varchar(1),
	kat_ref_mycn varchar(15),
	kat_deb      date,
	kat_fin      date,
	kat_sc1      integer,
	kat_sc2      integer,
	kat_sc3      integer,
	kat_sc4      integer,
	kat_sc5      integer,
	kat_sc6      integer,
	kat_inc      varchar(1),
	kat_dem      varchar(1),
	kat_adrt     varchar(100),
	kat_padr     varchar(100),
	code_cpt     varchar(10),
	code_cp      varchar(10),
	loc_libt     varchar(50),
	loc_lib      varchar(50)
);

-- The doctor named on a Katz assessment.
CREATE TABLE IF NOT EXISTS medecin (
	code_med    varchar(20) PRIMARY KEY,
	med_inami   varchar(11)
);

-- A patient's DSM assessments; dw_print reads the latest one.
CREATE TABLE IF NOT EXISTS dsm (
	code_pat       varchar(20),
	date_dsm       date,
	grav_dsm       varchar(1),
	med_inami_dsm  varchar(11)
);
