-- The sample archive: data.sqlite is made from this file by the build.
CREATE TABLE Documents (Id INTEGER PRIMARY KEY, HasWorkflowHistory INTEGER, IsLatestVersion INTEGER,
  F_Company TEXT, F_InvoiceNo INTEGER, F_Amount REAL, F_InvoiceDate DATETIME, F_Received DATETIME,
  Status TEXT, F_DWVERID INTEGER, F_DWSYSVERSION INTEGER);
CREATE TABLE Sections (DocumentId INTEGER, Number INTEGER, DWFilename TEXT, OriginalFilename TEXT, Filesize INTEGER);
CREATE VIRTUAL TABLE Fulltext USING fts4(DocumentId, Content);
CREATE VIRTUAL TABLE Keywords_Tags USING fts4(DocumentId, Content);
CREATE TABLE Workflows (Id INTEGER PRIMARY KEY, DocumentId INTEGER, WfName TEXT, WfVersion INTEGER, StartDate DATETIME, EndDate DATETIME);
CREATE TABLE TaskHistories (Id INTEGER PRIMARY KEY, WorkflowId INTEGER, Description TEXT, DocUserVersion TEXT, Operation TEXT,
  StepName TEXT, Date DATETIME, User TEXT, WfName TEXT, TaskHistoryType INTEGER, ActivityType INTEGER);
CREATE TABLE WorkflowDecisions (TaskId INTEGER, DecisionId TEXT, Name TEXT, Description TEXT);
CREATE TABLE DecisionFields (TaskId INTEGER, Name TEXT, Type INTEGER, Value TEXT);
CREATE TABLE WorkflowReasign (TaskId INTEGER, Entities TEXT, Body TEXT, Subject TEXT, MailSent INTEGER);

-- Latest versions; document 1 has two older versions (101, 102).
INSERT INTO Documents VALUES (1, 1, 1, 'Acme Corp', 1001, 120.5, '2024-01-15 00:00:00', '2024-01-16 09:30:00', 'Paid', 1, 3);
INSERT INTO Documents VALUES (2, 1, 1, 'Beta GmbH', 1002, 980.0, '2024-02-20 00:00:00', '2024-02-21 14:05:00', 'Open', 2, 1);
INSERT INTO Documents VALUES (3, 0, 1, 'Gamma Ltd', 1003, 45.99, '2024-03-05 00:00:00', '2024-03-05 17:45:00', 'Paid', 3, 1);
INSERT INTO Documents VALUES (4, 0, 1, 'Acme Services', 1004, 2300.0, '2024-03-28 00:00:00', '2024-04-02 08:15:00', 'Disputed', 4, 1);
INSERT INTO Documents VALUES (5, 0, 1, 'Delta Inc', 1005, 610.25, '2024-04-10 00:00:00', '2024-04-11 11:00:00', 'Open', 5, 1);
INSERT INTO Documents VALUES (6, 0, 1, 'Epsilon AG', 1006, 75.0, '2024-05-02 00:00:00', '2024-05-03 16:20:00', 'Paid', 6, 1);
INSERT INTO Documents VALUES (101, 0, NULL, 'Acme Corp', 1001, 100.0, '2024-01-15 00:00:00', '2024-01-16 09:30:00', 'Draft', 1, 1);
INSERT INTO Documents VALUES (102, 0, NULL, 'Acme Corp', 1001, 110.0, '2024-01-15 00:00:00', '2024-01-16 09:30:00', 'Checked', 1, 2);

INSERT INTO Sections VALUES (1, 1, 'invoice.txt', 'Invoice 1001.txt', 55);
INSERT INTO Sections VALUES (1, 2, 'scan.pdf', 'Scan 1001.pdf', 594);
INSERT INTO Sections VALUES (1, 3, NULL, 'Lost page.tif', 0);

-- Document 5 has no text of its own.
INSERT INTO Fulltext VALUES (1, 'invoice for office chairs and desks');
INSERT INTO Fulltext VALUES (2, 'consulting services for the migration project');
INSERT INTO Fulltext VALUES (3, 'printer paper and toner');
INSERT INTO Fulltext VALUES (4, 'annual maintenance of the office servers');
INSERT INTO Fulltext VALUES (6, 'coffee machine and printer repair');

INSERT INTO Keywords_Tags VALUES (1, 'furniture office');
INSERT INTO Keywords_Tags VALUES (2, 'consulting');
INSERT INTO Keywords_Tags VALUES (3, 'office');
INSERT INTO Keywords_Tags VALUES (4, 'it');
INSERT INTO Keywords_Tags VALUES (6, 'repair');

-- Document 1: a finished workflow with a decision; document 2: a running one with a reassignment.
INSERT INTO Workflows VALUES (1, 1, 'Invoice approval', 2, '2024-01-16 10:00:00', '2024-01-18 15:30:00');
INSERT INTO Workflows VALUES (2, 2, 'Payment release', 1, '2024-02-21 15:00:00', NULL);
INSERT INTO TaskHistories VALUES (1, 1, NULL, '1', 'Start', 'Start', '2024-01-16 10:00:00', 'system', 'Invoice approval', 6, 0);
INSERT INTO TaskHistories VALUES (2, 1, NULL, '1', 'Decision', 'Approve invoice', '2024-01-17 09:12:00', 'anna', 'Invoice approval', 0, 2);
INSERT INTO TaskHistories VALUES (3, 1, NULL, '1', 'End', 'End', '2024-01-18 15:30:00', 'system', 'Invoice approval', 7, 1);
INSERT INTO TaskHistories VALUES (4, 2, NULL, '1', 'Start', 'Start', '2024-02-21 15:00:00', 'system', 'Payment release', 6, 0);
INSERT INTO TaskHistories VALUES (5, 2, 'Handed to accounting', '1', 'ReAssign', 'Release payment', '2024-02-22 08:40:00', 'ben', 'Payment release', 2, 4);
INSERT INTO WorkflowDecisions VALUES (2, 'approve', 'Approved', 'The invoice is correct');
INSERT INTO DecisionFields VALUES (2, 'Cost centre', 1, '4711');
INSERT INTO DecisionFields VALUES (2, 'Approved amount', 2, '120.50');
INSERT INTO DecisionFields VALUES (2, 'Comment', 0, 'Pay within 30 days');
INSERT INTO WorkflowReasign VALUES (5, 'carla;;;dave;;;', 'Please release the payment', 'Payment release', 1);
