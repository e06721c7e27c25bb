-- The sample plan: a blank plan with a few accounts, budget items with schedules, and the cash flow
-- and account transactions of June to December 2026.
--   sqlite3 "Sample plan.sfp" < plan.sql && sqlite3 "Sample plan.sfp" < sample.sql
-- Rows are written as the library writes them: a GUID as the 16 bytes of Guid.ToByteArray(),
-- a date as 'yyyy-MM-dd HH:mm:ss', a YESNO as 0 or 1.

-- Accounts: Id, Name, Debit, OpeningDate, OpeningBalance, Closed, TargetBalance
INSERT INTO [Accounts] VALUES(X'A1C0D5E27B3F4A41B6D20C9E5F7A2001', 'Cheque account', 1, '2026-06-01 00:00:00', 2500, 0, 0);
INSERT INTO [Accounts] VALUES(X'A1C0D5E27B3F4A41B6D20C9E5F7A2002', 'Savings account', 1, '2026-06-01 00:00:00', 8000, 0, 15000);
INSERT INTO [Accounts] VALUES(X'A1C0D5E27B3F4A41B6D20C9E5F7A2003', 'Credit card', 0, '2026-06-01 00:00:00', -850, 0, 0);

-- Items under Income (...1001), Expenses (...1002) and Neutral (...1003)
INSERT INTO [Items]([Id],[Name],[Parent]) VALUES(X'4E1A7C30D2B5914FA6E1C2B0D3F41101', 'Salary', X'4E1A7C30D2B5914FA6E1C2B0D3F41001');
INSERT INTO [Items]([Id],[Name],[Parent]) VALUES(X'4E1A7C30D2B5914FA6E1C2B0D3F41102', 'Interest', X'4E1A7C30D2B5914FA6E1C2B0D3F41001');
INSERT INTO [Items]([Id],[Name],[Parent]) VALUES(X'4E1A7C30D2B5914FA6E1C2B0D3F41200', 'Home', X'4E1A7C30D2B5914FA6E1C2B0D3F41002');
INSERT INTO [Items]([Id],[Name],[Parent]) VALUES(X'4E1A7C30D2B5914FA6E1C2B0D3F41201', 'Rent', X'4E1A7C30D2B5914FA6E1C2B0D3F41200');
INSERT INTO [Items]([Id],[Name],[Parent]) VALUES(X'4E1A7C30D2B5914FA6E1C2B0D3F41202', 'Power and water', X'4E1A7C30D2B5914FA6E1C2B0D3F41200');
INSERT INTO [Items]([Id],[Name],[Parent]) VALUES(X'4E1A7C30D2B5914FA6E1C2B0D3F41203', 'Groceries', X'4E1A7C30D2B5914FA6E1C2B0D3F41002');
INSERT INTO [Items]([Id],[Name],[Parent]) VALUES(X'4E1A7C30D2B5914FA6E1C2B0D3F41204', 'Transport', X'4E1A7C30D2B5914FA6E1C2B0D3F41002');
INSERT INTO [Items]([Id],[Name],[Parent]) VALUES(X'4E1A7C30D2B5914FA6E1C2B0D3F41205', 'Phone and internet', X'4E1A7C30D2B5914FA6E1C2B0D3F41002');
INSERT INTO [Items]([Id],[Name],[Parent]) VALUES(X'4E1A7C30D2B5914FA6E1C2B0D3F41206', 'Entertainment', X'4E1A7C30D2B5914FA6E1C2B0D3F41002');
INSERT INTO [Items]([Id],[Name],[Parent]) VALUES(X'4E1A7C30D2B5914FA6E1C2B0D3F41207', 'Car insurance', X'4E1A7C30D2B5914FA6E1C2B0D3F41002');
INSERT INTO [Items]([Id],[Name],[Parent]) VALUES(X'4E1A7C30D2B5914FA6E1C2B0D3F41301', 'Savings', X'4E1A7C30D2B5914FA6E1C2B0D3F41003');
INSERT INTO [Items]([Id],[Name],[Parent]) VALUES(X'4E1A7C30D2B5914FA6E1C2B0D3F41302', 'Credit card payment', X'4E1A7C30D2B5914FA6E1C2B0D3F41003');

-- One schedule an item; its cash flow happened on each of its dates until 10 December 2026.
-- kind: 3 monthly on day, 2 weekly on weekday (0 Sunday), 5 yearly on day and month; vary: how far an actual amount strays
CREATE TEMP TABLE [Rules]([Item], [Description], [Amount], [AccountOut], [AccountIn], [Kind], [Day], [Month], [Vary], [EndDate]);
INSERT INTO [Rules] VALUES
	(X'4E1A7C30D2B5914FA6E1C2B0D3F41101', 'Pay', 4200, NULL, X'A1C0D5E27B3F4A41B6D20C9E5F7A2001', 3, 25, 0, 0, NULL),
	(X'4E1A7C30D2B5914FA6E1C2B0D3F41102', 'Savings interest', 25, NULL, X'A1C0D5E27B3F4A41B6D20C9E5F7A2002', 3, 1, 0, 2, NULL),
	(X'4E1A7C30D2B5914FA6E1C2B0D3F41201', 'Rent', 1450, X'A1C0D5E27B3F4A41B6D20C9E5F7A2001', NULL, 3, 1, 0, 0, NULL),
	(X'4E1A7C30D2B5914FA6E1C2B0D3F41202', 'Power and water bill', 190, X'A1C0D5E27B3F4A41B6D20C9E5F7A2001', NULL, 3, 15, 0, 12, NULL),
	(X'4E1A7C30D2B5914FA6E1C2B0D3F41203', 'Supermarket', 130, X'A1C0D5E27B3F4A41B6D20C9E5F7A2003', NULL, 2, 6, 0, 9, NULL),
	(X'4E1A7C30D2B5914FA6E1C2B0D3F41204', 'Bus pass', 40, X'A1C0D5E27B3F4A41B6D20C9E5F7A2001', NULL, 2, 1, 0, 0, NULL),
	(X'4E1A7C30D2B5914FA6E1C2B0D3F41205', 'Phone bill', 85, X'A1C0D5E27B3F4A41B6D20C9E5F7A2003', NULL, 3, 20, 0, 3, NULL),
	(X'4E1A7C30D2B5914FA6E1C2B0D3F41206', 'Cinema and dinners', 120, X'A1C0D5E27B3F4A41B6D20C9E5F7A2003', NULL, 3, 12, 0, 25, '2027-06-30 00:00:00'),
	(X'4E1A7C30D2B5914FA6E1C2B0D3F41207', 'Car insurance', 780, X'A1C0D5E27B3F4A41B6D20C9E5F7A2001', NULL, 5, 15, 9, 0, NULL),
	(X'4E1A7C30D2B5914FA6E1C2B0D3F41301', 'Transfer to savings', 600, X'A1C0D5E27B3F4A41B6D20C9E5F7A2001', X'A1C0D5E27B3F4A41B6D20C9E5F7A2002', 3, 26, 0, 0, NULL),
	(X'4E1A7C30D2B5914FA6E1C2B0D3F41302', 'Card payment', 650, X'A1C0D5E27B3F4A41B6D20C9E5F7A2001', X'A1C0D5E27B3F4A41B6D20C9E5F7A2003', 3, 5, 0, 0, NULL);

CREATE TEMP TABLE [Days] AS WITH RECURSIVE [d]([Day]) AS (SELECT '2026-06-01' UNION ALL SELECT date([Day], '+1 day') FROM [d] WHERE [Day] < '2026-12-10')
	SELECT [Day], CAST(strftime('%d', [Day]) AS INT) AS [DayOfMonth], CAST(strftime('%w', [Day]) AS INT) AS [WeekDay],
		CAST(strftime('%m', [Day]) AS INT) AS [Month], CAST(strftime('%j', [Day]) AS INT) % 5 - 2 AS [Stray] FROM [d];
CREATE TEMP TABLE [Occurrences] AS SELECT [Rules].*, [Days].[Day] AS [Date], [Stray]
	FROM [Rules] JOIN [Days] ON CASE [Kind] WHEN 2 THEN [WeekDay] = [Rules].[Day] WHEN 3 THEN [DayOfMonth] = [Rules].[Day]
		ELSE [DayOfMonth] = [Rules].[Day] AND [Days].[Month] = [Rules].[Month] END;

-- a schedule begins on its first date
INSERT INTO [Schedules]
	SELECT randomblob(16), [Item], '', MIN([Date]) || ' 00:00:00', 0, [Amount], NULL, 0, [AccountOut], [AccountIn], [Kind], 1,
		[Kind] = 2 AND [Day] = 0, [Kind] = 2 AND [Day] = 1, [Kind] = 2 AND [Day] = 2, [Kind] = 2 AND [Day] = 3,
		[Kind] = 2 AND [Day] = 4, [Kind] = 2 AND [Day] = 5, [Kind] = 2 AND [Day] = 6,
		CASE WHEN [Kind] = 2 THEN 0 ELSE [Day] END, 0, 0, [Month], [EndDate] IS NOT NULL, [EndDate], 0, NULL, 0, 0
	FROM [Occurrences] GROUP BY [Item];

INSERT INTO [CashFlow]
	SELECT randomblob(16), [Item], [Date] || ' 00:00:00', [Amount] + [Vary] * [Stray], [Description], [AccountOut], [AccountIn] FROM [Occurrences];

-- Account transactions: the bank's fee on the cheque account, cash taken out each Friday, the card's yearly fee
INSERT INTO [AccountTransactions]
	SELECT randomblob(16), X'A1C0D5E27B3F4A41B6D20C9E5F7A2001', [Day] || ' 00:00:00', -5, 'Account fee' FROM [Days] WHERE [DayOfMonth] = 28
	UNION ALL SELECT randomblob(16), X'A1C0D5E27B3F4A41B6D20C9E5F7A2001', [Day] || ' 00:00:00', -60 + 10 * [Stray], 'Cash withdrawal' FROM [Days] WHERE [WeekDay] = 5
	UNION ALL SELECT randomblob(16), X'A1C0D5E27B3F4A41B6D20C9E5F7A2003', '2026-09-01 00:00:00', -45, 'Annual card fee';
