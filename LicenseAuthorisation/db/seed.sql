-- Seed data. Encrypted values are clsEncryptionDecryption.GetEncrypt of the text in the comment,
-- with the GUIDKey of site/web.config.

INSERT INTO Languages (LanguageCode, LanguageDescpription, IsActive) VALUES
  ('en-GB', 'English (United Kingdom)', 1), ('en-US', 'English (United States)', 1), ('fr-FR', 'French', 0);

INSERT INTO SystemSettings (DateCulture, EmployeeExportFilePath) VALUES ('en-GB', '/var/tmp/timeattendance-export');

-- The first administrator: user name admin, password Admin@123.
INSERT INTO Users (UserName, Password, EmailAddress, IsSystemAdmin, IsActive) VALUES
  ('admin', 'LpoinKxNjruYvzCY70YMtA==', 'admin@example.com', 1, 1);

INSERT INTO Menu (MenuID, MenuName) VALUES
  (1, 'License Details'), (2, 'System Settings'), (3, 'Classifications'), (4, 'Categories'), (5, 'Working Rules'),
  (6, 'Absence Codes'), (7, 'Manage Users'), (8, 'User Menu Rights'), (9, 'Import Clocking Data'), (10, 'Manage Employee'),
  (11, 'Book UnBook Absence'), (12, 'Leave Planner'), (13, 'View Employee Timesheet'), (14, 'Schedule Planner'),
  (15, 'Timesheet Summary'), (16, 'Employee List'), (17, 'Error Report'), (18, 'Employee Warning'),
  (19, 'Timesheet Summary Report'), (20, 'Employee Timesheet'), (21, 'Employee Leave Report'), (22, 'Leave Summary Report'),
  (23, 'Add a Clocking'), (24, 'Sage Payroll Report'), (25, 'TimeSheet Report'), (26, 'Role Tracking Analysis Report'),
  (27, 'TimeSheet Report Manually Adjusted Clockings'), (28, 'Employee Timesheet With Classification'),
  (29, 'Import Employee List'), (30, 'Calculate Bulk Clockings'), (31, 'Schedule Reports'), (32, 'Manage Schedule Reports');

-- The registered licence: a demo (type 1) for 25 employees and 30 days, registered 2026-12-01,
-- expiring 2026-12-31, company "Demo Company Ltd", customer "Demo Customer" (code TA-0001),
-- last outcome NotConnected / NotApproved. Every sign-in asks the licence service again.
INSERT INTO LicenseInfo (CustomerId, CustomerCode, CustomerName, CompanyName, Email, EmailDecrpted, Website, Key1, Type,
  NoOfEmployee, NoOfDays, RegistrationDate, ExpiryDate, ExpiredInDays, IncCount, LicenseMessage, LoginStatus,
  LicenseLastCheckDate, IsNotificationEnable, IsViewWhosIn, IsAllowEmployeeClocking, IsAllowEmployeeInformation, IsEnableRosterToRoll)
VALUES ('1', 'PUjnASskXfo=', 'UrCoqX/06iy8Y0a1UChyMg==', 'xVpVv/v2sGmAoCyrp4PtW1FxwSO0wDyH', 'ZyExlkTJAZR7CdPf3zZUxt+1LUqJzPJt',
  'admin@example.com', 'v2CzhUdrCUzOZF4T5K/naA==', '', 'Xi4G1IjIRrk=', 'ZshJaK3xIxI=', '3YBRnhvwKTo=', '5o6uNNlssscc+o6J8BzvFQ==',
  '5o6uNNlssse/bd4q57+9xg==', '3YBRnhvwKTo=', 'tgs9hQiwZ+Y=', 'zFnGTXA+aQo7qhbVLJvFhg==', 'Dhsfzq+c4b2ZZx27JD8sJg==',
  '5o6uNNlssscc+o6J8BzvFQ==', 'iqCwzPSPRW0=', 'iqCwzPSPRW0=', 'iqCwzPSPRW0=', 'iqCwzPSPRW0=', 'iqCwzPSPRW0=');

INSERT INTO ClockingDataStatus (ClockingDataStatusID, Symbol, StatusName, Description) VALUES
  (1, 'N', 'Normal', 'Clocked in and out within the working rule'),
  (2, 'L', 'Late', 'First clocking after the late-after minutes'),
  (3, 'E', 'Early out', 'Last clocking before the early-out minutes'),
  (4, 'M', 'Missing clocking', 'An IN without an OUT, or an OUT without an IN'),
  (5, 'A', 'Absent', 'No clocking on a scheduled day'),
  (6, 'H', 'Holiday', 'Booked absence');

INSERT INTO Company (CompanyCode, CompanyName) VALUES ('HO', 'Head Office');

-- The working rule that a new employee gets when none is chosen.
INSERT INTO WorkingRule (WorkingRuleName, StartDate, PayrollPeriodTypeID) VALUES ('Standard', '2026-01-05', 1);

-- Clocking devices (clsEnum.ClockingDevices) and the import files each supports (clsEnum.ImportFileCategory).
INSERT INTO ClockingDevice (ClockingDeviceID, ClockingDeviceName) VALUES
  (1, 'Anviz Fingerprint Terminal'), (2, 'Hanvon Face Scanner'), (3, 'Handreader'), (4, 'Anviz Proximity Card'), (5, 'CSV Reader');
INSERT INTO ClockingDeviceFileType (ClockingDeviceIDref, FileIDref, FileName, FileCategory)
  SELECT d.ClockingDeviceID, f.FileCategory, f.FileName, f.FileCategory FROM ClockingDevice d JOIN (
    SELECT 1 AS FileCategory, 'CSV file' AS FileName UNION ALL SELECT 2, 'Excel file' UNION ALL SELECT 3, 'Fixed column width text file'
    UNION ALL SELECT 4, 'Delimited text file' UNION ALL SELECT 5, 'Fixed format file' UNION ALL SELECT 6, 'USB import file') f
  ON f.FileCategory <> 6 OR d.ClockingDeviceID IN (1, 4);
