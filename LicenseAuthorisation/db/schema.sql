-- Schema of the time-and-attendance database (MariaDB). Tables and columns are named as the
-- code reads them. Loaded by the start command when the database is missing; seed.sql follows.

CREATE TABLE Languages (
  LanguageCode VARCHAR(10) PRIMARY KEY,
  LanguageDescpription VARCHAR(100) NOT NULL,
  IsActive TINYINT(1) NOT NULL DEFAULT 1
);

-- The system settings (Admin/systemsettings.aspx): display units (clsEnum.DurationDisplayUnits,
-- clsEnum.Holiday_Sick_Day_DisplayUnit), switches, page size and the absence codes of the warnings.
CREATE TABLE SystemSettings (
  SystemSettingsID INT AUTO_INCREMENT PRIMARY KEY,
  DateCulture VARCHAR(10) NOT NULL DEFAULT 'en-GB',
  TimeFormat VARCHAR(20) NULL,
  DurationDisplayUnit INT NOT NULL DEFAULT 1,
  H_S_Day_DisplayUnit INT NOT NULL DEFAULT 2,
  IsCurrentLockDateEnable TINYINT(1) NOT NULL DEFAULT 0,
  IsEnableLeaveRequests TINYINT(1) NOT NULL DEFAULT 0,
  IsEnableWhoseInScreenForManualClocking TINYINT(1) NOT NULL DEFAULT 0,
  IsEnableWhoseInScreenForMobileClocking TINYINT(1) NOT NULL DEFAULT 0,
  IsEnableSplitScheduleShifts TINYINT(1) NOT NULL DEFAULT 0,
  IsEnableEmployeeExport TINYINT(1) NOT NULL DEFAULT 0,
  EmployeeExportFilePath VARCHAR(500) NULL,
  PageSize INT NOT NULL DEFAULT 10,
  WarningAbsentCode DECIMAL(18,0) NULL, WarningLateCode DECIMAL(18,0) NULL, WarningForgottenCode DECIMAL(18,0) NULL,
  WarningEarlyOutCode DECIMAL(18,0) NULL, WarningBreakExceededCode DECIMAL(18,0) NULL,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL
);

CREATE TABLE Company (
  CompanyID BIGINT AUTO_INCREMENT PRIMARY KEY,
  CompanyCode VARCHAR(50) NOT NULL,
  CompanyName VARCHAR(200) NOT NULL,
  LastCalculationDate DATETIME NULL,
  NewLastCalculationDate DATETIME NULL,
  IsCalculationDone TINYINT(1) NOT NULL DEFAULT 0
);

-- Classifications: codes are unique; a row that others refer to can't be deleted.
CREATE TABLE Branch (
  BranchId BIGINT AUTO_INCREMENT PRIMARY KEY,
  BranchCode VARCHAR(50) NOT NULL UNIQUE,
  BranchName VARCHAR(200) NOT NULL,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL,
  ModifiedBy DECIMAL(18,0) NULL, ModifiedDate DATETIME NULL
);

CREATE TABLE Department (
  DepartmentId BIGINT AUTO_INCREMENT PRIMARY KEY,
  DepartmentCode VARCHAR(50) NOT NULL UNIQUE,
  DepartmentName VARCHAR(200) NOT NULL,
  CompanyIdRef BIGINT NULL REFERENCES Company (CompanyID),
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL,
  ModifiedBy DECIMAL(18,0) NULL, ModifiedDate DATETIME NULL
);

CREATE TABLE Designation (
  DesignationId BIGINT AUTO_INCREMENT PRIMARY KEY,
  DesignationCode VARCHAR(50) NOT NULL,
  DesignationName VARCHAR(200) NOT NULL,
  DepartmentIdRef BIGINT NULL REFERENCES Department (DepartmentId),
  UNIQUE KEY (DepartmentIdRef, DesignationCode),
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL,
  ModifiedBy DECIMAL(18,0) NULL, ModifiedDate DATETIME NULL
);

CREATE TABLE Grade (
  GradeId BIGINT AUTO_INCREMENT PRIMARY KEY,
  GradeCode VARCHAR(50) NOT NULL UNIQUE,
  GradeName VARCHAR(200) NOT NULL,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL,
  ModifiedBy DECIMAL(18,0) NULL, ModifiedDate DATETIME NULL
);

CREATE TABLE Role (
  RoleId BIGINT AUTO_INCREMENT PRIMARY KEY,
  RoleCode VARCHAR(50) NOT NULL UNIQUE,
  RoleName VARCHAR(200) NOT NULL,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL,
  ModifiedBy DECIMAL(18,0) NULL, ModifiedDate DATETIME NULL
);

CREATE TABLE PayrollCalendar (
  PayrollCalendarID BIGINT AUTO_INCREMENT PRIMARY KEY,
  PayrollCalendarCode VARCHAR(50) NOT NULL UNIQUE,
  PayrollCalendarName VARCHAR(200) NOT NULL,
  PayrollCalendarType INT NOT NULL DEFAULT 1,
  StartDate DATE NULL,
  EndDate DATE NULL,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL,
  ModifiedBy DECIMAL(18,0) NULL, ModifiedDate DATETIME NULL
);

-- Users with their scope: a user limited to some companies (branches, ...) sees only those.
CREATE TABLE Users (
  UserID BIGINT AUTO_INCREMENT PRIMARY KEY,
  UserName VARCHAR(100) NOT NULL UNIQUE,
  Password VARCHAR(500) NOT NULL,
  FirstName VARCHAR(100) NOT NULL DEFAULT '',
  LastName VARCHAR(100) NOT NULL DEFAULT '',
  EmailAddress VARCHAR(200) NOT NULL,
  IsSystemAdmin TINYINT(1) NOT NULL DEFAULT 0,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  EmployeeId DECIMAL(18,0) NULL,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL,
  ModifiedBy DECIMAL(18,0) NULL, ModifiedDate DATETIME NULL
);

CREATE TABLE UserCompany (UserIdRef BIGINT NOT NULL, CompanyIdRef BIGINT NOT NULL REFERENCES Company (CompanyID), PRIMARY KEY (UserIdRef, CompanyIdRef));
CREATE TABLE UserBranch (UserIdRef BIGINT NOT NULL, BranchIdRef BIGINT NOT NULL REFERENCES Branch (BranchId), PRIMARY KEY (UserIdRef, BranchIdRef));
CREATE TABLE UserDepartment (UserIdRef BIGINT NOT NULL, DepartmentIdRef BIGINT NOT NULL REFERENCES Department (DepartmentId), PRIMARY KEY (UserIdRef, DepartmentIdRef));
CREATE TABLE UserDesignation (UserIdRef BIGINT NOT NULL, DesignationIdRef BIGINT NOT NULL REFERENCES Designation (DesignationId), PRIMARY KEY (UserIdRef, DesignationIdRef));
CREATE TABLE UserGrade (UserIdRef BIGINT NOT NULL, GradeIdRef BIGINT NOT NULL REFERENCES Grade (GradeId), PRIMARY KEY (UserIdRef, GradeIdRef));

CREATE TABLE Menu (
  MenuID DECIMAL(18,0) PRIMARY KEY,
  MenuName VARCHAR(200) NOT NULL
);

CREATE TABLE UserRightsDetail (
  UserRightsDetailID BIGINT AUTO_INCREMENT PRIMARY KEY,
  UserIdRef DECIMAL(18,0) NOT NULL,
  MenuIdRef DECIMAL(18,0) NOT NULL,
  IsAllow TINYINT(1) NOT NULL DEFAULT 0,
  IsView TINYINT(1) NOT NULL DEFAULT 0,
  IsInsert TINYINT(1) NOT NULL DEFAULT 0,
  IsUpdate TINYINT(1) NOT NULL DEFAULT 0,
  IsDelete TINYINT(1) NOT NULL DEFAULT 0,
  UNIQUE KEY (UserIdRef, MenuIdRef)
);

-- One row: the registered licence, its values encrypted as the licence service sends them.
CREATE TABLE LicenseInfo (
  CustomerId VARCHAR(100) PRIMARY KEY,
  CustomerCode VARCHAR(500), CustomerName VARCHAR(500), CompanyName VARCHAR(500),
  Email VARCHAR(500), EmailDecrpted VARCHAR(200), Website VARCHAR(500),
  Key1 VARCHAR(1000), Key2 VARCHAR(1000), MacAddress VARCHAR(500),
  UserName VARCHAR(200), Password VARCHAR(500), Type VARCHAR(500),
  NoOfEmployee VARCHAR(500), NoOfDays VARCHAR(500), RegistrationDate VARCHAR(500),
  ExpiryDate VARCHAR(500), ExpiredInDays VARCHAR(500), IncCount VARCHAR(500),
  LicenseMessage VARCHAR(500), LoginStatus VARCHAR(500), LicenseLastCheckDate VARCHAR(500),
  CompanyLoginDateTime VARCHAR(500), IsNotificationEnable VARCHAR(500), IsViewWhosIn VARCHAR(500),
  IsAllowEmployeeClocking VARCHAR(500), IsAllowEmployeeInformation VARCHAR(500), IsEnableRosterToRoll VARCHAR(500)
);

CREATE TABLE ClockingDataStatus (
  ClockingDataStatusID DECIMAL(18,0) PRIMARY KEY,
  Symbol VARCHAR(10) NOT NULL,
  StatusName VARCHAR(100) NOT NULL,
  Description VARCHAR(500) NOT NULL
);

CREATE TABLE ClockingDevice (
  ClockingDeviceID DECIMAL(18,0) PRIMARY KEY,
  ClockingDeviceName VARCHAR(200) NOT NULL
);

-- The import file types a device supports; FileCategory is clsEnum.ImportFileCategory.
CREATE TABLE ClockingDeviceFileType (
  ClockingDeviceIDref DECIMAL(18,0) NOT NULL,
  FileIDref DECIMAL(18,0) NOT NULL,
  FileName VARCHAR(200) NOT NULL,
  FileCategory INT NOT NULL,
  PRIMARY KEY (ClockingDeviceIDref, FileIDref)
);

CREATE TABLE Employee (
  EmployeeId BIGINT AUTO_INCREMENT PRIMARY KEY,
  EmployeeCode VARCHAR(50) NOT NULL UNIQUE,
  Title VARCHAR(20) NULL,
  FirstName VARCHAR(100) NOT NULL,
  MiddleNameInitial VARCHAR(50) NULL,
  LastName VARCHAR(100) NOT NULL,
  ClockingNumber VARCHAR(50) NULL,
  CompanyIdRef BIGINT NULL REFERENCES Company (CompanyID),
  BranchIdRef BIGINT NULL REFERENCES Branch (BranchId),
  DepartmentIdRef BIGINT NULL REFERENCES Department (DepartmentId),
  DesignationIdRef BIGINT NULL REFERENCES Designation (DesignationId),
  GradeIdRef BIGINT NULL REFERENCES Grade (GradeId),
  PayrollCalendarIdref BIGINT NULL REFERENCES PayrollCalendar (PayrollCalendarID),
  BirthDate DATE NULL, StartDate DATE NULL,
  Gender VARCHAR(10) NULL, MaritalStatus INT NULL, Children INT NULL,
  Religion VARCHAR(100) NULL, PayrollNumber VARCHAR(50) NULL, Nationality VARCHAR(100) NULL,
  Email VARCHAR(200) NULL, Mobile VARCHAR(50) NULL,
  UserName VARCHAR(100) NULL, Password VARCHAR(500) NULL,
  IsAllowEmployeeClocking TINYINT(1) NOT NULL DEFAULT 0,
  IsAllowEmployeeInformation TINYINT(1) NOT NULL DEFAULT 0,
  Address VARCHAR(500) NULL, PostalCode VARCHAR(20) NULL, Telephone1 VARCHAR(50) NULL, Telephone2 VARCHAR(50) NULL,
  EmploymentType VARCHAR(20) NULL,
  NextOfKin_FirstName VARCHAR(100) NULL, NextOfKin_LastName VARCHAR(100) NULL, NextOfKin_Telephone VARCHAR(50) NULL,
  NextOfKin_Address VARCHAR(500) NULL, NextOfKin_Mobile VARCHAR(50) NULL, NextOfKin_PostCode VARCHAR(20) NULL,
  NextOfKin_FirstName2 VARCHAR(100) NULL, NextOfKin_LastName2 VARCHAR(100) NULL, NextOfKin_Telephone2 VARCHAR(50) NULL,
  NextOfKin_Address2 VARCHAR(500) NULL, NextOfKin_Mobile2 VARCHAR(50) NULL, NextOfKin_PostCode2 VARCHAR(20) NULL,
  ResignedDate DATE NULL, ReasonForResignation VARCHAR(500) NULL, SignedContract VARCHAR(20) NULL,
  WorkingTimeDirectiveWaiver TINYINT(1) NOT NULL DEFAULT 0,
  -- C: current; T: terminated (its clocking number is cleared).
  EmployeeStatus VARCHAR(5) NOT NULL DEFAULT 'C',
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL,
  ModifiedBy DECIMAL(18,0) NULL, ModifiedDate DATETIME NULL
);

-- An employee's leave entitlement per period, in days or in hours (hhh:mm) as the display unit says.
CREATE TABLE EmployeeLeave (
  EmployeeLeaveID BIGINT AUTO_INCREMENT PRIMARY KEY,
  EmployeeIdRef BIGINT NOT NULL REFERENCES Employee (EmployeeId),
  StartDate DATE NOT NULL,
  EndDate DATE NOT NULL,
  HolidayEntitlementInDays DECIMAL(8,2) NULL, SickDaysInDays DECIMAL(8,2) NULL,
  HolidayEntitlementInHours VARCHAR(10) NULL, SickDaysInHours VARCHAR(10) NULL
);

CREATE TABLE WorkingRule (
  WorkingRuleID BIGINT AUTO_INCREMENT PRIMARY KEY,
  WorkingRuleName VARCHAR(200) NOT NULL UNIQUE,
  StartDate DATE NOT NULL,
  PayrollPeriodTypeID INT NOT NULL DEFAULT 1,
  Comment VARCHAR(1000) NULL,
  BeforeShiftINClockingRounding INT NOT NULL DEFAULT 0, BeforeShiftINClockingGrace INT NOT NULL DEFAULT 0,
  BeforeShiftOUTClockingRounding INT NOT NULL DEFAULT 0, BeforeShiftOUTClockingGrace INT NOT NULL DEFAULT 0,
  RoundForwardZone INT NOT NULL DEFAULT 0,
  DuringShiftINClockingRounding INT NOT NULL DEFAULT 0, DuringShiftINClockingGrace INT NOT NULL DEFAULT 0,
  DuringShiftOUTClockingRounding INT NOT NULL DEFAULT 0, DuringShiftOUTClockingGrace INT NOT NULL DEFAULT 0,
  RoundBackZone INT NOT NULL DEFAULT 0,
  AfterShiftINClockingRounding INT NOT NULL DEFAULT 0, AfterShiftINClockingGrace INT NOT NULL DEFAULT 0,
  AfterShiftOUTClockingRounding INT NOT NULL DEFAULT 0, AfterShiftOUTClockingGrace INT NOT NULL DEFAULT 0,
  IsAfterShiftZoneUse TINYINT(1) NOT NULL DEFAULT 0,
  PhaseHours VARCHAR(8) NULL,
  LateAfterMinutes INT NOT NULL DEFAULT 0, IsFirstClockingisLateMarked TINYINT(1) NOT NULL DEFAULT 0,
  EarlyOutBeforeMinutes INT NOT NULL DEFAULT 0, IsLastClockingisEarlyOutMarked TINYINT(1) NOT NULL DEFAULT 0,
  NormalRateTimeCategoryIDref DECIMAL(18,0) NULL,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL,
  ModifiedBy DECIMAL(18,0) NULL, ModifiedDate DATETIME NULL
);

-- The breaks of a working rule, each with one detail row per break taken.
CREATE TABLE WorkingRuleBreak (
  WorkingRuleBreakID BIGINT AUTO_INCREMENT PRIMARY KEY,
  WorkingRuleIDref BIGINT NOT NULL,
  WorkingRuleBreakName VARCHAR(200) NOT NULL,
  HoursAfterBreaks DATETIME NULL,
  NoOfBreaks INT NOT NULL DEFAULT 0, RoundingMinutes INT NOT NULL DEFAULT 0, GraceMinutes INT NOT NULL DEFAULT 0,
  IsScheduled TINYINT(1) NOT NULL DEFAULT 0,
  IsBreakApplied_Monday TINYINT(1) NOT NULL DEFAULT 0, IsBreakApplied_Tuesday TINYINT(1) NOT NULL DEFAULT 0,
  IsBreakApplied_Wednesday TINYINT(1) NOT NULL DEFAULT 0, IsBreakApplied_Thursday TINYINT(1) NOT NULL DEFAULT 0,
  IsBreakApplied_Friday TINYINT(1) NOT NULL DEFAULT 0, IsBreakApplied_Saturday TINYINT(1) NOT NULL DEFAULT 0,
  IsBreakApplied_Sunday TINYINT(1) NOT NULL DEFAULT 0,
  FOREIGN KEY (WorkingRuleIDref) REFERENCES WorkingRule (WorkingRuleID) ON DELETE CASCADE
);

CREATE TABLE WorkingRuleBreakDetail (
  WorkingRuleBreakDetailID BIGINT AUTO_INCREMENT PRIMARY KEY,
  WorkingRuleBreakIDref BIGINT NOT NULL,
  BreakDuration INT NOT NULL DEFAULT 0,
  IsPaidBreak TINYINT(1) NOT NULL DEFAULT 0,
  FOREIGN KEY (WorkingRuleBreakIDref) REFERENCES WorkingRuleBreak (WorkingRuleBreakID) ON DELETE CASCADE
);

-- The overtime options of a working rule (clsEnum.WorkingRuleOvertimeOptions) and their targets:
-- TargetType 1 hour targets, 2 hour targets per weekday, 3 time bands.
CREATE TABLE WorkingRuleOverTimeOption (
  WorkingRuleOverTimeOptionID BIGINT AUTO_INCREMENT PRIMARY KEY,
  WorkingRuleIDref BIGINT NOT NULL,
  WorkingRuleOverTimeOptionName VARCHAR(200) NOT NULL,
  OvertimeOptions INT NOT NULL, OverTimeCalculationType INT NOT NULL,
  IsUnScheduledAsOvertime TINYINT(1) NOT NULL DEFAULT 0,
  OverTimeRateTimeCategoryIDref DECIMAL(18,0) NULL,
  MonTimeCategoryIDref DECIMAL(18,0) NULL, TueTimeCategoryIDref DECIMAL(18,0) NULL, WedTimeCategoryIDref DECIMAL(18,0) NULL,
  ThuTimeCategoryIDref DECIMAL(18,0) NULL, FriTimeCategoryIDref DECIMAL(18,0) NULL, SatTimeCategoryIDref DECIMAL(18,0) NULL,
  SunTimeCategoryIDref DECIMAL(18,0) NULL,
  BeforeShiftTimeCategoryIDRef DECIMAL(18,0) NULL, DuringShiftTimeCategoryIDRef DECIMAL(18,0) NULL, AfterShiftTimeCategoryIDRef DECIMAL(18,0) NULL,
  FOREIGN KEY (WorkingRuleIDref) REFERENCES WorkingRule (WorkingRuleID) ON DELETE CASCADE
);

CREATE TABLE WorkingRuleOverTimeTarget (
  WorkingRuleOverTimeTargetID BIGINT AUTO_INCREMENT PRIMARY KEY,
  WorkingRuleOverTimeOptionIDref BIGINT NOT NULL,
  TargetType INT NOT NULL,
  TargetHours VARCHAR(10) NULL, StartTime VARCHAR(10) NULL, EndTime VARCHAR(10) NULL,
  TimeCategoryIdRef DECIMAL(18,0) NULL,
  OverTimeOption INT NULL, Weekday INT NULL, WeekdayName VARCHAR(20) NULL,
  FOREIGN KEY (WorkingRuleOverTimeOptionIDref) REFERENCES WorkingRuleOverTimeOption (WorkingRuleOverTimeOptionID) ON DELETE CASCADE
);

-- The working rules an employee works under, each from its effective start to its end (open when null).
CREATE TABLE EmployeeWorkingRule (
  EmployeeWorkingRuleID BIGINT AUTO_INCREMENT PRIMARY KEY,
  EmployeeIdRef BIGINT NOT NULL REFERENCES Employee (EmployeeId),
  WorkingRuleIDref BIGINT NOT NULL REFERENCES WorkingRule (WorkingRuleID),
  EffectiveStartDate DATE NOT NULL,
  EffectiveEndDate DATE NULL
);

-- Clocking devices (terminals); ClockingDeviceIDref 2 is a face scanner.
CREATE TABLE ClockingDeviceConfiguration (
  ClockingDeviceConfigurationID BIGINT AUTO_INCREMENT PRIMARY KEY,
  ClockingDeviceIDref DECIMAL(18,0) NOT NULL,
  DeviceID DECIMAL(18,0) NULL, IPAddress VARCHAR(50) NULL, PortNumber VARCHAR(10) NULL,
  TerminalName VARCHAR(200) NOT NULL, FilePath VARCHAR(500) NULL,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL,
  ModifiedBy DECIMAL(18,0) NULL, ModifiedDate DATETIME NULL
);

-- The face scanners an employee is enrolled on.
CREATE TABLE EmployeeDeviceConfiguration (
  EmployeeDeviceConfigurationID BIGINT AUTO_INCREMENT PRIMARY KEY,
  EmployeeIDref BIGINT NOT NULL REFERENCES Employee (EmployeeId),
  ClockingDeviceConfigurationIDRef BIGINT NOT NULL REFERENCES ClockingDeviceConfiguration (ClockingDeviceConfigurationID),
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL,
  ModifiedBy DECIMAL(18,0) NULL, ModifiedDate DATETIME NULL
);

-- A pattern saved from one employee's shifts between two dates, to be applied to others.
CREATE TABLE SchedulePattern (
  SchedulePatternID BIGINT AUTO_INCREMENT PRIMARY KEY,
  PatternName VARCHAR(200) NOT NULL,
  EmployeeIDref BIGINT NULL REFERENCES Employee (EmployeeId),
  StartDate DATE NULL,
  EndDate DATE NULL,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL
);

-- A pattern applied to an employee over a date range, under one working rule.
CREATE TABLE AppliedPattern (
  AppliedPatternID BIGINT AUTO_INCREMENT PRIMARY KEY,
  EmployeeIDref BIGINT NOT NULL REFERENCES Employee (EmployeeId),
  SchedulePatternID BIGINT NOT NULL REFERENCES SchedulePattern (SchedulePatternID),
  WorkingRuleIDref DECIMAL(18,0) NULL,
  PatternStartDate DATE NOT NULL,
  PatternEndDate DATE NULL,
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL
);

CREATE TABLE ShiftSchedule (
  ShiftScheduleID BIGINT AUTO_INCREMENT PRIMARY KEY,
  EmployeeIdRef BIGINT NOT NULL REFERENCES Employee (EmployeeId),
  WorkingRuleIDref DECIMAL(18,0) NOT NULL,
  ScheduleDate DATE NOT NULL,
  StartTime DATETIME NULL, EndTime DATETIME NULL,
  -- The second part of a split shift.
  StartTime2 DATETIME NULL, EndTime2 DATETIME NULL,
  Role DECIMAL(18,0) NULL, Role2 DECIMAL(18,0) NULL,
  IsMainShift TINYINT(1) NOT NULL DEFAULT 1, IsSplitShift TINYINT(1) NOT NULL DEFAULT 0,
  IsIgnoreBreakRule TINYINT(1) NOT NULL DEFAULT 0, NoOfBreaks INT NOT NULL DEFAULT 0,
  DisplayColor VARCHAR(10) NULL,
  AppliedPatternIDref BIGINT NULL REFERENCES AppliedPattern (AppliedPatternID),
  IsApproved TINYINT(1) NOT NULL DEFAULT 0,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL
);

-- A shift's scheduled breaks, and its daily overtime targets (Day 1 Monday to 7 Sunday when per day).
CREATE TABLE ShiftScheduleBreak (
  ShiftScheduleBreakID BIGINT AUTO_INCREMENT PRIMARY KEY,
  ShiftScheduleIDref BIGINT NOT NULL,
  BreakStartTime DATETIME NOT NULL, BreakEndTime DATETIME NOT NULL,
  IsPaidBreak TINYINT(1) NOT NULL DEFAULT 0,
  FOREIGN KEY (ShiftScheduleIDref) REFERENCES ShiftSchedule (ShiftScheduleID) ON DELETE CASCADE
);

CREATE TABLE ShiftScheduleOverTimeTarget (
  ShiftScheduleOverTimeTargetID BIGINT AUTO_INCREMENT PRIMARY KEY,
  ShiftScheduleIDref BIGINT NOT NULL,
  Day INT NULL,
  TargetHours VARCHAR(10) NOT NULL,
  TimeCategoryIDref DECIMAL(18,0) NULL,
  FOREIGN KEY (ShiftScheduleIDref) REFERENCES ShiftSchedule (ShiftScheduleID) ON DELETE CASCADE
);

CREATE TABLE TimeCategory (
  TimeCategoryID BIGINT AUTO_INCREMENT PRIMARY KEY,
  CategoryCode VARCHAR(50) NOT NULL UNIQUE,
  CategoryName VARCHAR(200) NOT NULL,
  -- The pay element of the payroll export (SagePayrollWizard).
  PayElementNumber VARCHAR(50) NULL,
  Description VARCHAR(500) NOT NULL DEFAULT '',
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL,
  ModifiedBy DECIMAL(18,0) NULL, ModifiedDate DATETIME NULL
);

CREATE TABLE AbsenceCode (
  AbsenceCodeID BIGINT AUTO_INCREMENT PRIMARY KEY,
  AbsenceCode VARCHAR(50) NOT NULL UNIQUE,
  Description VARCHAR(500) NOT NULL DEFAULT '',
  TimeCategoryIDref BIGINT NULL REFERENCES TimeCategory (TimeCategoryID),
  -- clsEnum.AbsenceBookingOption: 1 hours from the daily settings, 2 the code's BookingHours.
  AbsenceBookingOption INT NOT NULL DEFAULT 1,
  BookingHours VARCHAR(8) NULL,
  DisplayColor VARCHAR(10) NOT NULL DEFAULT '#FFFFFF',
  IsActive TINYINT(1) NOT NULL DEFAULT 1,
  IsAllowleaveType TINYINT(1) NOT NULL DEFAULT 0,
  IsFixed TINYINT(1) NOT NULL DEFAULT 0,
  -- Which entitlement a booking reduces (clsEnum.Reduce_E_H_S_DayUnit): 1 holidays, 2 sick days, 3 none.
  Reduce_E_H_S_DayUnit INT NOT NULL DEFAULT 1,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL,
  ModifiedBy DECIMAL(18,0) NULL, ModifiedDate DATETIME NULL
);

-- A booking of one employee's absence over a date range, as the absence wizard made it, with
-- its days below; and the employees' leave requests (Status clsEnum.Status: 1 pending, 2 booked, 3 unbooked).
CREATE TABLE AbsenceBookingHeaderRequest (
  AbsenceBookingHeaderRequestID BIGINT AUTO_INCREMENT PRIMARY KEY,
  EmployeeIdref BIGINT NOT NULL REFERENCES Employee (EmployeeId),
  AbsenceCodeIDref BIGINT NOT NULL REFERENCES AbsenceCode (AbsenceCodeID),
  AbsenceStartDate DATE NOT NULL, AbsenceEndDate DATE NOT NULL,
  BookingOption INT NOT NULL DEFAULT 1, IsFullDay TINYINT(1) NULL, IsHalfDay TINYINT(1) NULL, BookingInTime VARCHAR(8) NULL,
  Note VARCHAR(500) NULL, Status INT NOT NULL DEFAULT 1,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL
);

CREATE TABLE AbsenceBookingHeader (
  AbsenceBookingHeaderID BIGINT AUTO_INCREMENT PRIMARY KEY,
  EmployeeIdref BIGINT NOT NULL REFERENCES Employee (EmployeeId),
  AbsenceCodeIDref BIGINT NOT NULL REFERENCES AbsenceCode (AbsenceCodeID),
  AbsenceStartDate DATE NOT NULL, AbsenceEndDate DATE NOT NULL,
  BookingOption INT NOT NULL DEFAULT 1, IsFullDay TINYINT(1) NULL, IsHalfDay TINYINT(1) NULL, BookingInTime VARCHAR(8) NULL,
  Note VARCHAR(500) NULL,
  AbsenceBookingHeaderRequestID BIGINT NULL,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL
);

-- Booked absence, one row a day, in minutes and in days.
CREATE TABLE AbsenceBooking (
  AbsenceBookingID BIGINT AUTO_INCREMENT PRIMARY KEY,
  AbsenceBookingHeaderIDref BIGINT NULL,
  EmployeeIdRef BIGINT NOT NULL REFERENCES Employee (EmployeeId),
  AbsenceCodeIDref BIGINT NOT NULL REFERENCES AbsenceCode (AbsenceCodeID),
  AbsenceDate DATE NOT NULL,
  LeaveMinutes INT NOT NULL DEFAULT 0,
  LeaveDays DECIMAL(8,2) NOT NULL DEFAULT 0,
  FOREIGN KEY (AbsenceBookingHeaderIDref) REFERENCES AbsenceBookingHeader (AbsenceBookingHeaderID) ON DELETE CASCADE
);

-- Clockings as recorded (imported or added by hand): ClockingDateTime as amended, OriginalClockingDateTime
-- as first recorded; ClockingType is clsEnum.ClockingType.
CREATE TABLE ClockingData (
  ActualClockingID VARCHAR(40) PRIMARY KEY,
  OriginalClockingID VARCHAR(40) NULL,
  EmployeeIDref BIGINT NOT NULL REFERENCES Employee (EmployeeId),
  ClockingNumber VARCHAR(50) NULL,
  ClockingDate DATE NOT NULL,
  ClockingDateTime DATETIME NOT NULL,
  OriginalClockingDateTime DATETIME NOT NULL,
  ClockingType INT NOT NULL DEFAULT 1,
  ClockingDeviceConfigurationIDref BIGINT NULL,
  Location_Lat DECIMAL(10,6) NULL, Location_Long DECIMAL(10,6) NULL,
  IsDeleted TINYINT(1) NOT NULL DEFAULT 0, IsChanged TINYINT(1) NOT NULL DEFAULT 0,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL,
  ModifiedBy DECIMAL(18,0) NULL, ModifiedDate DATETIME NULL
);

-- What the calculation (clsEmployeeDAL.CalculateClockingData) stores for an employee's day: the
-- clockings paired and rounded by the working rule, the day's totals (minutes), the hours by time
-- category and the warnings.
CREATE TABLE RoundedClockingData (
  RoundedClockingID BIGINT AUTO_INCREMENT PRIMARY KEY,
  EmployeeIDref BIGINT NOT NULL REFERENCES Employee (EmployeeId),
  ClockingDate DATE NOT NULL,
  ShiftNumber INT NOT NULL DEFAULT 1,
  ClockingDateTime DATETIME NOT NULL,
  IsIn TINYINT(1) NOT NULL,
  ActualClockingIDref VARCHAR(40) NULL,
  ClockingDataStatusIDref DECIMAL(18,0) NULL
);

CREATE TABLE ClockingDaySummary (
  EmployeeIDref BIGINT NOT NULL REFERENCES Employee (EmployeeId),
  ClockingDate DATE NOT NULL,
  WorkingRuleIDref BIGINT NOT NULL,
  ShiftScheduleIDref BIGINT NULL,
  TotalHours INT NOT NULL DEFAULT 0, PaidBreaks INT NOT NULL DEFAULT 0, UnPaidBreaks INT NOT NULL DEFAULT 0,
  ShiftTime INT NOT NULL DEFAULT 0, AbsentDays DECIMAL(8,2) NOT NULL DEFAULT 0,
  ClockingDataStatusIDref DECIMAL(18,0) NULL,
  PRIMARY KEY (EmployeeIDref, ClockingDate)
);

CREATE TABLE ClockingCategoryHours (
  EmployeeIDref BIGINT NOT NULL REFERENCES Employee (EmployeeId),
  ClockingDate DATE NOT NULL,
  TimeCategoryIDref BIGINT NOT NULL,
  Minutes INT NOT NULL
);

CREATE TABLE EmployeeWarning (
  EmployeeWarningID BIGINT AUTO_INCREMENT PRIMARY KEY,
  EmployeeIDref BIGINT NOT NULL REFERENCES Employee (EmployeeId),
  ClockingDate DATE NOT NULL,
  ClockingDataStatusIDref DECIMAL(18,0) NOT NULL,
  IsClockingError TINYINT(1) NOT NULL DEFAULT 0
);

-- Templates to be sent from one face scanner to others (PopupFaceScanners); no device is called.
CREATE TABLE ClockingDeviceTemplateManagement (
  ClockingDeviceTemplateManagementID BIGINT AUTO_INCREMENT PRIMARY KEY,
  FromMachineID DECIMAL(18,0) NOT NULL,
  ToMachineID VARCHAR(500) NOT NULL,
  IsSent TINYINT(1) NOT NULL DEFAULT 0,
  CreatedBy DECIMAL(18,0) NULL, CreatedDate DATETIME NULL,
  ModifiedBy DECIMAL(18,0) NULL, ModifiedDate DATETIME NULL
);

-- An employee's timesheet of a working rule's pay period, approved or not (approving it approves the
-- period's shifts).
CREATE TABLE EmployeeTimeSheet (
  EmployeeTimeSheetID BIGINT AUTO_INCREMENT PRIMARY KEY,
  EmployeeIDref BIGINT NOT NULL REFERENCES Employee (EmployeeId),
  WorkingRuleIDref BIGINT NOT NULL,
  PeriodStartDate DATE NOT NULL,
  IsApproved TINYINT(1) NOT NULL DEFAULT 0,
  UNIQUE (EmployeeIDref, WorkingRuleIDref, PeriodStartDate)
);

-- A report e-mailed on a schedule (clsSendScheduleReportEmail; Report is clsEnum.ReportList): due
-- when NextEmailSendDate has passed, then sent again EmailSendDuration days later at EmailSendTime.
CREATE TABLE ScheduleReportEmail (
  ScheduleReportEmailId BIGINT AUTO_INCREMENT PRIMARY KEY,
  Report INT NOT NULL,
  EmailRecipient VARCHAR(1000) NOT NULL,
  ScheduleStartDate DATE NOT NULL, ScheduleEndDate DATE NULL,
  EmailSendDuration INT NOT NULL DEFAULT 1,
  EmailSendTime TIME NOT NULL,
  LastEmailSendDate DATETIME NULL,
  NextEmailSendDate DATETIME NOT NULL
);

-- A schedule's report filters, by the names clsSendScheduleReportEmail reads.
CREATE TABLE ScheduleReportEmailParameter (
  ScheduleReportEmailParameterId BIGINT AUTO_INCREMENT PRIMARY KEY,
  ScheduleReportEmailIdRef BIGINT NOT NULL,
  ReportParameterName VARCHAR(50) NOT NULL,
  ReportParameterValue VARCHAR(1000) NULL,
  ReportParameterValueName VARCHAR(1000) NULL,
  FOREIGN KEY (ScheduleReportEmailIdRef) REFERENCES ScheduleReportEmail (ScheduleReportEmailId) ON DELETE CASCADE
);
