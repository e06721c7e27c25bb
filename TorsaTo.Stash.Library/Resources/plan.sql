-- A financial plan at plan version 10 (see FinancialPlan's conversions for the history of each table).
-- The blank plan is this file alone:  sqlite3 "Blank financial plan.sfp" < plan.sql
CREATE TABLE [Version]([VersionNumber] int NULL);
INSERT INTO [Version] VALUES(10);

CREATE TABLE [Accounts]([Id] GUID NOT NULL CONSTRAINT PrimaryKey PRIMARY KEY,
	[Name] VARCHAR(30) NOT NULL, [Debit] BIT NOT NULL, [OpeningDate] DATETIME NOT NULL,
	[OpeningBalance] CURRENCY NOT NULL, [Closed] BIT NOT NULL, [TargetBalance] CURRENCY NOT NULL);

CREATE TABLE [AccountTransactions]([Id] GUID NOT NULL CONSTRAINT PrimaryKey PRIMARY KEY,
	[Account] GUID NOT NULL CONSTRAINT [AccountsAccountTransactions] REFERENCES [Accounts]([Id]),
	[Date] DATETIME NOT NULL, [Amount] CURRENCY NOT NULL, [Description] VARCHAR(30) NOT NULL);

CREATE TABLE [Items]([Id] GUID NOT NULL CONSTRAINT PrimaryKey PRIMARY KEY,
	[Name] VARCHAR(50) NOT NULL, [Parent] GUID CONSTRAINT [ItemsItems] REFERENCES [Items]([Id]));

CREATE TABLE [Schedules]([Id] GUID NOT NULL CONSTRAINT PrimaryKey PRIMARY KEY,
	[Item] GUID NOT NULL CONSTRAINT [ItemsSchedules] REFERENCES [Items]([Id]),
	[Description] VARCHAR(50) NOT NULL, [Begins] DATETIME NOT NULL, [AmountType] INT NOT NULL, [Amount] CURRENCY NOT NULL,
	[AmountAccount] GUID CONSTRAINT [AccountsSchedules] REFERENCES [Accounts]([Id]), [AmountAccountCondition] INT,
	[AccountOut] GUID CONSTRAINT [AccountsSchedules1] REFERENCES [Accounts]([Id]),
	[AccountIn] GUID CONSTRAINT [AccountsSchedules2] REFERENCES [Accounts]([Id]),
	[RecurrenceType] INT NOT NULL, [RecurrenceFrequency] INT NOT NULL,
	[Sunday] BIT NOT NULL, [Monday] BIT NOT NULL, [Tuesday] BIT NOT NULL, [Wednesday] BIT NOT NULL,
	[Thursday] BIT NOT NULL, [Friday] BIT NOT NULL, [Saturday] BIT NOT NULL,
	[DayOfMonth] INT NOT NULL, [RecurrenceOrdinal] INT NOT NULL, [RecurrenceWeekDay] INT NOT NULL, [Month] INT NOT NULL,
	[EndType] INT NOT NULL, [EndDate] DATETIME, [EndNumberOfTimes] INT NOT NULL,
	[EndAccount] GUID CONSTRAINT [AccountsSchedules3] REFERENCES [Accounts]([Id]),
	[EndAccountCondition] INT NOT NULL, [EndAccountBalance] CURRENCY NOT NULL);

CREATE TABLE [ScheduleExceptions]([Id] GUID NOT NULL CONSTRAINT PrimaryKey PRIMARY KEY,
	[Schedule] GUID NOT NULL CONSTRAINT [ScheduleScheduleExceptions] REFERENCES [Schedules]([Id]),
	[Date] DATETIME NOT NULL, [NewDate] DATETIME, [AmountType] INTEGER NOT NULL,
	[AmountAccount] GUID CONSTRAINT [AccountsScheduleExceptions] REFERENCES [Accounts]([Id]),
	[AmountInterestType] INTEGER NOT NULL,
	[AccountOut] GUID CONSTRAINT [AccountsScheduleExceptions1] REFERENCES [Accounts]([Id]),
	[AccountIn] GUID CONSTRAINT [AccountsScheduleExceptions2] REFERENCES [Accounts]([Id]));

CREATE TABLE [CashFlow]([Id] GUID NOT NULL CONSTRAINT PrimaryKey PRIMARY KEY,
	[Item] GUID NOT NULL CONSTRAINT [ItemsCashFlow] REFERENCES [Items]([Id]),
	[Date] DATETIME NOT NULL, [Amount] CURRENCY NOT NULL, [Description] VARCHAR(30) NOT NULL,
	[AccountOut] GUID CONSTRAINT [AccountsCashFlow] REFERENCES [Accounts]([Id]),
	[AccountIn] GUID CONSTRAINT [AccountsCashFlow1] REFERENCES [Accounts]([Id]));

-- The three branches of the budget
INSERT INTO [Items]([Id],[Name],[Parent]) VALUES(X'4E1A7C30D2B5914FA6E1C2B0D3F41001', 'Income', NULL);
INSERT INTO [Items]([Id],[Name],[Parent]) VALUES(X'4E1A7C30D2B5914FA6E1C2B0D3F41002', 'Expenses', NULL);
INSERT INTO [Items]([Id],[Name],[Parent]) VALUES(X'4E1A7C30D2B5914FA6E1C2B0D3F41003', 'Neutral', NULL);
