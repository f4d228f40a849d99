-- Stand-in for a MYOB AccountRight company file: a SQLite database (built by build.sh with sqlite3)
-- holding the tables and columns the client's MYOB queries read, opened through Debian's SQLite ODBC
-- driver registered under an AccountRight driver name (see odbcinst.ini beside this file).
-- Company "Clearwater Demo Pty Ltd", financial year July to June (LastMonthInFinancialYear 6),
-- current financial year 2026 (July 2025 to June 2026). AccountTypeID: H header, D detail, B bank, S system.

CREATE TABLE DataFileInformation (
  CompanyName TEXT, Address TEXT, CurrentFinancialYear INTEGER, LastMonthInFinancialYear INTEGER,
  PeriodsPerYear INTEGER, DataFileCountry TEXT, CompanyFileNumber TEXT);
INSERT INTO DataFileInformation VALUES ('Clearwater Demo Pty Ltd', '12 Harbour St, Sydney NSW 2000', 2026, 6, 13, 'AU', '600148772');

CREATE TABLE Accounts (
  AccountID INTEGER PRIMARY KEY, ParentAccountID INTEGER, IsInactive INTEGER, AccountName TEXT,
  AccountNumber TEXT, SubAccountClassificationID TEXT, CashFlowClassificationID TEXT,
  AccountLevel INTEGER, AccountTypeID TEXT, LastYearOpeningBalance DOUBLE);
-- Level 1 and level 2 are headers (the client drops both and starts at level 3); 25 is a level-3 header.
INSERT INTO Accounts VALUES
  (1, 0, 0, 'Assets', '1-0000', 'OCA', 'OPR', 1, 'H', 0),
  (2, 1, 0, 'Current Assets', '1-1000', 'OCA', 'OPR', 2, 'H', 0),
  (25, 2, 0, 'Bank Accounts', '1-1100', 'B', 'OPR', 3, 'H', 0),
  (3, 25, 0, 'Cheque Account', '1-1110', 'B', 'OPR', 4, 'B', 5000),
  (4, 2, 0, 'Trade Debtors', '1-1200', 'AR', 'OPR', 3, 'S', 1200),
  (5, 1, 0, 'Fixed Assets', '1-2000', 'FA', 'INV', 2, 'H', 0),
  (6, 5, 0, 'Office Equipment', '1-2100', 'FA', 'INV', 3, 'D', 8000),
  (7, 0, 0, 'Liabilities', '2-0000', 'OCL', 'OPR', 1, 'H', 0),
  (20, 7, 0, 'Current Liabilities', '2-1000', 'OCL', 'OPR', 2, 'H', 0),
  (8, 20, 0, 'Trade Creditors', '2-1200', 'AP', 'OPR', 3, 'S', -900),
  (9, 20, 0, 'Business Card', '2-1300', 'CC', 'OPR', 3, 'D', 0),
  (10, 0, 0, 'Equity', '3-0000', 'EQ', 'FIN', 1, 'H', 0),
  (21, 10, 0, 'Owner''s Equity', '3-1000', 'EQ', 'FIN', 2, 'H', 0),
  (11, 21, 0, 'Retained Earnings', '3-8000', 'EQ', 'FIN', 3, 'S', -13300),
  (12, 21, 0, 'Current Year Earnings', '3-9000', 'EQ', 'FIN', 3, 'S', 0),
  (13, 0, 0, 'Income', '4-0000', 'I', 'OPR', 1, 'H', 0),
  (22, 13, 0, 'Trading Income', '4-1000', 'I', 'OPR', 2, 'H', 0),
  (14, 22, 0, 'Sales', '4-1100', 'I', 'OPR', 3, 'D', 0),
  (15, 0, 0, 'Expenses', '6-0000', 'EXP', 'OPR', 1, 'H', 0),
  (23, 15, 0, 'General Expenses', '6-1000', 'EXP', 'OPR', 2, 'H', 0),
  (16, 23, 0, 'Rent', '6-1100', 'EXP', 'OPR', 3, 'D', 0),
  (17, 23, 1, 'Old Subscriptions', '6-1200', 'EXP', 'OPR', 3, 'D', 0),
  (18, 0, 0, 'Other Income', '8-0000', 'OI', 'OPR', 1, 'H', 0),
  (24, 18, 0, 'Interest', '8-1000', 'OI', 'OPR', 2, 'H', 0),
  (19, 24, 0, 'Interest Received', '8-1100', 'OI', 'OPR', 3, 'D', 0);

CREATE TABLE LinkedAccounts (
  CurrentEarningsID INTEGER, RetainedEarningsID INTEGER, HistoricalBalancingID INTEGER, ElectronicPaymentsID INTEGER,
  UndepositedFundsID INTEGER, CurrencyGainLossID INTEGER, ReceivablesAccountID INTEGER, ReceivablesChequeID INTEGER,
  ReceivablesFreightID INTEGER, ReceivablesDepositsID INTEGER, ReceivablesDiscountsID INTEGER, ReceivablesLateFeesID INTEGER,
  PayablesAccountID INTEGER, PayablesChequeID INTEGER, PayablesFreightID INTEGER, PayablesDepositsID INTEGER,
  PayablesDiscountsID INTEGER, PayablesLateFeesID INTEGER, PayablesInventoryID INTEGER, PayrollCashID INTEGER,
  PayrollChequeID INTEGER, EmployerExpenseID INTEGER, WagesExpenseID INTEGER, WithholdingPayableID INTEGER);
INSERT INTO LinkedAccounts VALUES (12, 11, 0, 0, 0, 0, 4, 3, 0, 0, 0, 0, 8, 3, 0, 0, 0, 0, 0, 0, 3, 0, 0, 0);

-- Monthly activity per account and period (1 = July) of each financial year; period 13 holds year-end adjustments.
CREATE TABLE AccountActivities (
  AccountActivityID INTEGER PRIMARY KEY, AccountID INTEGER, FinancialYear INTEGER, Period INTEGER, Amount DOUBLE);
INSERT INTO AccountActivities (AccountID, FinancialYear, Period, Amount) VALUES
  (14, 2025, 11, 4000), (3, 2025, 11, 4000),
  (16, 2025, 12, 1500), (3, 2025, 12, -1500),
  (14, 2026, 1, 3000), (4, 2026, 1, 3000),
  (16, 2026, 1, 1500), (3, 2026, 1, -1500),
  (14, 2026, 2, 2500), (3, 2026, 2, 2500),
  (16, 2026, 2, 1500), (9, 2026, 2, -1500),
  (19, 2026, 3, 120), (3, 2026, 3, 120),
  (6, 2026, 13, -800), (16, 2026, 13, 800);

-- Journal lines of transactions after the current financial year.
CREATE TABLE JournalRecords (
  JournalRecordID INTEGER PRIMARY KEY, Date DATE, AccountID INTEGER, TaxExclusiveAmount DOUBLE, Memo TEXT);
INSERT INTO JournalRecords (Date, AccountID, TaxExclusiveAmount, Memo) VALUES
  ('2026-07-03', 14, -2200, 'Invoice 1041'), ('2026-07-03', 4, 2200, 'Invoice 1041'),
  ('2026-07-15', 14, -800, 'Invoice 1042'), ('2026-07-15', 3, 800, 'Invoice 1042'),
  ('2026-08-01', 16, 1500, 'Rent August'), ('2026-08-01', 3, -1500, 'Rent August'),
  ('2026-09-10', 8, -640, 'Supplier bill'), ('2026-09-10', 16, 640, 'Supplier bill');
