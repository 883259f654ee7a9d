-- What UID02205A needs to run. The live blocks stand in for the sign-in screen, which is not
-- part of this program: ADMIN-LIVE-BLOCK has every right, VIEWER-LIVE-BLOCK has ACCESS only.
INSERT INTO ZNCOMPTM (COMP_CODE, ZSECURITY_CODE1) VALUES ('C01', 'HQ'), ('C02', 'BR');
INSERT INTO ZUODTPTM VALUES ('AR01'), ('AR02');
INSERT INTO CCYRTBM VALUES ('TWD', 1), ('USD', 31.5), ('JPY', 0.21);
INSERT INTO BPNRTBM VALUES ('CUS001', 'Formosa Trading Co.'), ('CUS002', 'Harbor Foods Ltd.'), ('CUS003', 'Jade Mountain Tea');

INSERT INTO ARVHDTM (AR_NO, COMP_CODE, ODTP_STATUS, ODTP_CODE, CCY_CODE, XCHG_RATE, CUS_CODE, IV_NO, IV_DATE, TRANS_DATE, LC_NO, LC_AMT, DUE_DATE, CUS_ORD, DN_NO, AR_ODTP_RMKS, ZADD_DATE, ZADD_USER, ZSECURITY_CODE1, ZSECURITY_RIGHT) VALUES
 ('AR01000001', 'C01', 'Draft', 'AR01', 'USD', 31.5, 'CUS001', 'IV-1001', '2026-11-02', '2026-11-02', 'LC-77', '15000', '2026-12-02', 'PO-501', 'DN-9001', 'First shipment', '2026-11-02 09:00', 'ADMIN', 'HQ', 10),
 ('AR01000002', 'C01', 'Draft', 'AR01', 'TWD', 1, 'CUS002', 'IV-1002', '2026-11-05', '2026-11-05', '', '', '2026-12-05', 'PO-502', '', 'Harbor order', '2026-11-05 09:00', 'ADMIN', 'HQ', 10),
 ('AR01000003', 'C01', 'Posted', 'AR01', 'TWD', 1, 'CUS003', 'IV-1003', '2026-11-06', '2026-11-06', '', '', '2026-12-06', '', '', 'Posted voucher', '2026-11-06 09:00', 'ADMIN', 'HQ', 10),
 ('AR01000004', 'C01', 'Draft', 'AR01', 'TWD', 1, 'CUS001', 'IV-1004', '2026-11-07', '2026-11-07', '', '', '2026-12-07', '', '', 'Guarded voucher', '2026-11-07 09:00', 'ADMIN', 'HQ', 90),
 ('AR01000005', 'C02', 'Draft', 'AR01', 'TWD', 1, 'CUS002', 'IV-1005', '2026-11-08', '2026-11-08', '', '', '2026-12-08', '', '', 'Branch voucher', '2026-11-08 09:00', 'ADMIN', 'BR', 10),
 ('AR02000001', 'C01', 'Draft', 'AR02', 'JPY', 0.21, 'CUS003', 'IV-2001', '2026-11-09', '2026-11-09', '', '', '2026-12-09', '', '', 'Second type', '2026-11-09 09:00', 'ADMIN', 'HQ', 10);
INSERT INTO ARVHDTM (AR_NO, COMP_CODE, ODTP_STATUS, ODTP_CODE, CCY_CODE, XCHG_RATE, CUS_CODE, IV_NO, IV_DATE, TRANS_DATE, DUE_DATE, AR_ODTP_RMKS, ZADD_DATE, ZADD_USER, ZSECURITY_CODE1, ZSECURITY_RIGHT)
SELECT 'AR01' || lpad(n::text, 6, '0'), 'C01', 'Draft', 'AR01', 'TWD', 1, 'CUS002', 'IV-' || (1000 + n), DATE '2026-11-10' + n, DATE '2026-11-10' + n, DATE '2026-12-10' + n, 'Routine voucher ' || n, '2026-11-10 09:00', 'ADMIN', 'HQ', 10
FROM generate_series(6, 20) AS n;
INSERT INTO ARVDTLM VALUES ('AR01000001', 1, 1000), ('AR01000001', 2, 500), ('AR01000001', 3, -300), ('AR01000002', 1, 200);

INSERT INTO ZZLIVEBLOCK VALUES ('ADMIN-LIVE-BLOCK', 'ADMIN', 'en'), ('VIEWER-LIVE-BLOCK', 'VIEWER', 'en');
INSERT INTO ZZDOCSRIGHT VALUES ('UID02205A', 'ADMIN', 'ACCESS'), ('UID02205A', 'ADMIN', 'ADDNEW'), ('UID02205A', 'ADMIN', 'UPDATE'),
 ('UID02205A', 'ADMIN', 'DELETE'), ('UID02205A', 'ADMIN', 'SECURITY_CODE'), ('UID02205A', 'VIEWER', 'ACCESS');
INSERT INTO ZZDATAAUTH (LOGON_ID, TABLE_NAME, SECURITY_CODE1, SECURITY_RIGHT) VALUES ('ADMIN', 'ARVHDTM', 'HQ', 50), ('ADMIN', 'ZNCOMPTM', 'HQ', 50);
INSERT INTO ZZSETTING VALUES ('ZZOrderByAsc', 'YES'), ('ZZLOOKUP_ANY_COLUMN', 'YES');
INSERT INTO ZZDEFAULT VALUES ('UID02205A', 'COMP_CODE', 'C01'), ('UID02205A', 'ODTP_CODE', 'AR01'), ('UID02205A', 'CCY_CODE', 'TWD'), ('UID02205A', 'ODTP_STATUS', 'Draft');
INSERT INTO ZZSTATUSCHECK VALUES ('ODTP_CODE_HD', 'Draft', 'UPDATE'), ('ODTP_CODE_HD', 'Draft', 'DELETE');
INSERT INTO ZZHDKEY VALUES ('C01', 'AR01', 'ARV', 20), ('C01', 'AR02', 'ARV', 1);
INSERT INTO ZZUSQL VALUES
 ('QID02205A', 'SELECT ARVHDTM.AR_NO, ARVHDTM.COMP_CODE, ARVHDTM.ODTP_STATUS, ARVHDTM.ODTP_CODE, ARVHDTM.CCY_CODE, ARVHDTM.CUS_CODE, ARVHDTM.IV_NO, ARVHDTM.IV_DATE, ARVHDTM.DUE_DATE FROM ARVHDTM ORDER BY ARVHDTM.AR_NO'),
 ('QDD02205A', 'SELECT ARVHDTM.AR_NO FROM ARVHDTM ORDER BY ARVHDTM.AR_NO'),
 ('COMP_CODE', 'SELECT ZNCOMPTM.COMP_CODE FROM ZNCOMPTM ORDER BY ZNCOMPTM.COMP_CODE'),
 ('UGET0079A', 'SELECT ZUODTPTM.ODTP_CODE FROM ZUODTPTM ORDER BY ZUODTPTM.ODTP_CODE'),
 ('UGET0081A', 'SELECT CCYRTBM.CCY_CODE, CCYRTBM.XCHG_RATE FROM CCYRTBM ORDER BY CCYRTBM.CCY_CODE'),
 ('UGET0082A', 'SELECT BPNRTBM.BPN_CODE, BPNRTBM.BPN_NAME01 FROM BPNRTBM ORDER BY BPNRTBM.BPN_CODE');
INSERT INTO ZZCAPTION VALUES
 ('UID02205A', 'lbl_AR_NO', 'Voucher No.'), ('UID02205A', 'lbl_COMP_CODE', 'Company'), ('UID02205A', 'lbl_ODTP_STATUS', 'Status'),
 ('UID02205A', 'lbl_ODTP_CODE', 'Voucher Type'), ('UID02205A', 'lbl_CCY_CODE', 'Currency'), ('UID02205A', 'lbl_XCHG_RATE', 'Exchange Rate'),
 ('UID02205A', 'lbl_BPN_CODE', 'Customer'), ('UID02205A', 'lbl_CUS_CODE', 'Customer'), ('UID02205A', 'lbl_BPN_NAME01', 'Customer Name'),
 ('UID02205A', 'lbl_IV_NO', 'Invoice No.'), ('UID02205A', 'lbl_IV_DATE', 'Invoice Date'), ('UID02205A', 'lbl_TRANS_DATE', 'Transaction Date'),
 ('UID02205A', 'lbl_LC_NO', 'L/C No.'), ('UID02205A', 'lbl_LC_AMT', 'L/C Amount'), ('UID02205A', 'lbl_DUE_DATE', 'Due Date'),
 ('UID02205A', 'lbl_CUS_ORD', 'Customer Order'), ('UID02205A', 'lbl_DN_NO', 'Delivery Note'), ('UID02205A', 'lbl_BANK_IN_DATE', 'Bank-in Date'),
 ('UID02205A', 'lbl_AR_ODTP_RMKS', 'Remarks'), ('UID02205A', 'lbl_AR_DR_AMT', 'Debit Total'), ('UID02205A', 'lbl_AR_CR_AMT', 'Credit Total'),
 ('UID02205A', 'lbl_DIFF_DET_AMT', 'Difference'), ('UID02205A', 'lbl_ZZLOOKUP_ANY_COLUMN', 'Any column'),
 ('UID02205A', 'lbl_USECURITY_CODE1', 'Security Code 1'), ('UID02205A', 'lbl_USECURITY_CODE2', 'Security Code 2'),
 ('UID02205A', 'lbl_USECURITY_CODE3', 'Security Code 3'), ('UID02205A', 'lbl_USECURITY_CODE4', 'Security Code 4'),
 ('UID02205A', 'lbl_USECURITY_CODE5', 'Security Code 5'), ('UID02205A', 'lbl_USECURITY_CODE6', 'Security Code 6'),
 ('UID02205A', 'lbl_USECURITY_RIGHT', 'Security Right'), ('UID02205A', 'lbl_USTAGE_CODE', 'Stage'),
 ('UID02205A', 'lbl_UZADD_DATE', 'Added On'), ('UID02205A', 'lbl_UZADD_USER', 'Added By'), ('UID02205A', 'lbl_UZCHG_DATE', 'Changed On'),
 ('UID02205A', 'lbl_UZCHG_USER', 'Changed By'), ('UID02205A', 'lbl_UXDIR_CODE', 'Folder'), ('UID02205A', 'lbl_XUID_CODE', 'Screen'),
 ('UID02205A', 'UID02205A', 'Accounts Receivable Vouchers'),
 ('', 'lbl_Date_Column_Title', 'yyyy-mm-dd'), ('', 'lbl_Quick_Find', 'Find'), ('', 'lbl_Next_Page', 'Next page'), ('', 'lbl_Prev_Page', 'Previous page'),
 ('', 'DataMiss', 'is required'), ('', 'DataNotFd', 'was not found'), ('', 'DataExist', 'already exists'),
 ('', 'DataEOF', 'This is the last record'), ('', 'DataBOF', 'This is the first record'), ('', 'DataBlank', 'There are no records'),
 ('', 'NotAccessRight', 'You have no right to open this screen'), ('', 'NotAddnewRight', 'You have no right to add'),
 ('', 'NotUpdateRight', 'You have no right to change'), ('', 'NotDeleteRight', 'You have no right to delete'),
 ('', 'ODTP_CODE_HD', 'The voucher status does not allow this action:'),
 ('', 'lbl_BTN_FIRST', 'First'), ('', 'lbl_BTN_PREV', 'Previous'), ('', 'lbl_BTN_NEXT', 'Next'), ('', 'lbl_BTN_LAST', 'Last'),
 ('', 'lbl_BTN_ADD', 'Add'), ('', 'lbl_BTN_EDIT', 'Edit'), ('', 'lbl_BTN_SAVE', 'Save'), ('', 'lbl_BTN_DELETE', 'Delete'), ('', 'lbl_BTN_CANCEL', 'Cancel');
-- The BASIC toolbar: EVENT_ARGS is what the button posts as ZZEventArgs, EVENT_STATUS the view
-- status it asks for; it shows in the view statuses listed and for the data status given.
INSERT INTO ZZBTNS VALUES
 ('BASIC', 'FIRST', 'BASIC', 1, 'lbl_BTN_FIRST', 'RETRIEVE;FIRST', 'VIEW', 'VIEW', ''),
 ('BASIC', 'PREV', 'BASIC', 2, 'lbl_BTN_PREV', 'RETRIEVE;PREV', 'VIEW', 'VIEW', ''),
 ('BASIC', 'NEXT', 'BASIC', 3, 'lbl_BTN_NEXT', 'RETRIEVE;NEXT', 'VIEW', 'VIEW', ''),
 ('BASIC', 'LAST', 'BASIC', 4, 'lbl_BTN_LAST', 'RETRIEVE;LAST', 'VIEW', 'VIEW', ''),
 ('BASIC', 'ADD', 'BASIC', 5, 'lbl_BTN_ADD', 'DEFAULT', 'ADDNEW', 'VIEW', ''),
 ('BASIC', 'EDIT', 'BASIC', 6, 'lbl_BTN_EDIT', 'RETRIEVE;', 'UPDATE', 'VIEW', 'Verified'),
 ('BASIC', 'DELETE', 'BASIC', 7, 'lbl_BTN_DELETE', 'DELETE', 'VIEW', 'VIEW', 'Verified'),
 ('BASIC', 'SAVENEW', 'BASIC', 8, 'lbl_BTN_SAVE', 'ADDNEW', 'VIEW', 'ADDNEW', ''),
 ('BASIC', 'SAVE', 'BASIC', 9, 'lbl_BTN_SAVE', 'UPDATE', 'VIEW', 'UPDATE', ''),
 ('BASIC', 'CANCEL', 'BASIC', 10, 'lbl_BTN_CANCEL', 'RETRIEVE;CANCEL', 'VIEW', 'ADDNEW,UPDATE', '');
