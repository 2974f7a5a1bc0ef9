/*
 * Groups the application's named integer codes as nested enums inside one class, so other code
 * refers to them as clsEnum.Name.Member, as SessionUtility does for its display-unit defaults. The
 * members that carry explicit values give them fixed numbers. That matters wherever the numbers
 * are stored or compared as plain ints.
 */
using System;
using System.Web;

public class clsEnum
{
    /// <summary>
    /// Holds no state; the nested enums are used through the type name.
    /// </summary>
    public clsEnum()
    {

    }

    #region Enum

    /// <summary>
    /// Asc is 0 and Desc is 1, so casting either gives a value that can serve as a 0/1 flag.
    /// </summary>
    public enum SortDirectionType
    {
        Asc = 0,
        Desc = 1

    }

    public enum MaritalStatus
    {
        Married = 1,
        Single = 2

    }

    public enum ReportName
    {
        EmployeeList = 1
    }

    /// <summary>
    /// The first five values match ExportListTypes, so a ReportList number from 1 to 5 names the
    /// report with the same number there. Values 6 to 11 have no export counterpart.
    /// </summary>
    public enum ReportList
    {
        Employee_List_Report = 1,
        Error_Report = 2,
        Employee_Warning_Report = 3,
        Timesheet_Summary = 4,
        Employee_Timesheet = 5,
        Employee_Timesheet_Custom_Date_Range = 6,
        Employee_Timesheet_With_Classification = 7,
        Manually_Adjusted_Clockings_Report = 8,
        Employee_Leave_Report = 9,
        Leave_Summary_Report = 10,
        Role_Tracking_Analysis = 11,
    }

    public enum ExportListTypes
    {
        Employee_List = 1,
        Error_Report = 2,
        Employee_Warning_Report = 3,
        Timesheet_Summary = 4,
        Employee_Timesheet = 5
    }

    public enum Report_Format
    {
        Excel = 1,
        PDF = 2,
        Word = 3,
    }

    /// <summary>
    /// Numbered 1 to 32 without gaps. Inserting a member mid-list without an explicit value would
    /// not shift the others, because each has its own number.
    /// </summary>
    public enum Menu
    {
        License_Details = 1,
        System_Settings = 2,
        Classifications = 3,
        Categories = 4,
        Working_Rules = 5,
        Absence_Codes = 6,
        Manage_Users = 7,
        User_Menu_Rights = 8,
        Import_Clocking_Data = 9,
        Manage_Employee = 10,
        Book_UnBook_Absence = 11,
        Leave_Planner = 12,
        View_Employee_Timesheet = 13,
        Schedule_Planner = 14,
        Timesheet_Summary = 15,
        Employee_List = 16,
        Error_Report = 17,
        Employee_Warning = 18,
        Timesheet_Summary_Reoport = 19,
        Employee_Timesheet = 20,
        Employee_Leave_Report = 21,
        Leave_Summary_Report = 22,
        Add_a_Clocking = 23,
        Sage_Payroll_Report = 24,
        TimeSheet_Report = 25,
        RoleTrackingAnalysis_Report = 26,
        TimeSheetReport_ManuallyAdjustedClockings = 27,
        EmployeeTimesheetWithClassification = 28,
        ImportEmployeeList = 29,
        CalculateBulkClockings = 30,
        ScheduleReports = 31,
        ManageScheduleReports = 32,
    }

    public enum Type
    {
        Demo = 1,
        Full = 2
    }
    public enum PageName
    {
        HomePageImages = 0,
        Collection = 1,
        CatalogImages = 2
    }
    /// <summary>
    /// Each of these size enums holds two named constants rather than a set of choices. The Large
    /// variants give 150 and 100, the List variants 300 and 200, and a cast such as (int)Width
    /// yields the number.
    /// </summary>
    public enum HomePage_ImagesSize_Large
    {
        Width = 150,
        Height = 100
    }
    public enum HomePage_ImagesSize_List
    {
        Width = 300,
        Height = 200
    }
    public enum Collection_ImagesSize_Large
    {
        Width = 150,
        Height = 100
    }

    public enum Collection_ImagesSize_List
    {
        Width = 300,
        Height = 200
    }

    public enum Catalog_ImagesSize_Large
    {
        Width = 150,
        Height = 100
    }
    public enum Catalog_ImagesSize_List
    {
        Width = 300,
        Height = 200
    }

    public enum EmailTypes
    {
        TA_REGISTRATION_INFORMATION = 1,
        FORGOT_PASSWORD = 2,
        EMPLOYEE_SHIFT_SCHEDULES = 3,
        REPORT_EMAIL = 4,

    }

    public enum Status
    {
        Pending = 1,
        Approved = 2,
        Rejected = 3,
    }
    /// <summary>
    /// Yes is 1 and No is 0, the reverse of declaration order, so (int)Yes and (int)No match a 1/0
    /// flag.
    /// </summary>
    public enum IsAllowLeaveType
    {
        Yes = 1,
        No = 0

    }
    public enum SortBy
    {
        Employee_Code = 1,
        Clocking_Number = 2,
        Employee_Name = 3
    }

    public enum WorkingRuleOvertimeOptions
    {
        Targets_of_Hours_per_Day = 1,
        Targets_of_Hours_for_Pay_Period = 2,
        Pay_a_day_at_a_set_rate = 3,
        Daily_Overtime_Targets_for_each_Day_Schedule = 4,
        Daily_Overtime_Targets_set_by_Expected_Hours = 5,
        Period_overtime_target_set_by_expected_hours = 6,
        Timebands_linked_to_rounding_zones = 7,
        Fixed_timebands_for_each_day = 8,
    }


    public enum WorkingRuleOvertimeCalculationType
    {
        Daily = 1,
        Payroll_Period = 2
    }

    public enum LicenseMessage
    {
        NotConnected = 1,
        ExpireDay = 2,
        CompanyIsNotValid = 3,
        EmailNotValid = 4,
        InActive = 5,
        NotValidKey1 = 6,
        NotValidKey2 = 7,
        RegistrationFirstCompleted = 8,
        TrialPeriodExpire = 9,
    }

    public enum ImportFileCategory
    {
        CSV_File = 1,
        Excel_File = 2,
        Fixed_Column_Width_Text_File = 3,
        Deliminated_Text_File = 4,
        Fixed_Format_File = 5,
        USB_Import_File = 6,
        CSV_Employee_file = 7
    }
    public enum PayrollCalendarType
    {
        Weekly = 1,
        Bi_Weekly = 2,
        Four_Weekly = 3,
        Monthly = 4
    }

    public enum ClockingType
    {
        Imported = 1,
        ManualAdded = 2
    }

    public enum ClockingVersion
    {
        DeletedClocking = 1,
        OriginalClocking = 2,
        ActualClocking = 3,
        RoundedClocking = 4
    }

    /// <summary>
    /// Monday is 1 and Sunday 7, unlike System.DayOfWeek, where Sunday is 0 and Monday 1.
    /// Converting between them needs a mapping, for example DayOfWeek.Sunday (0) corresponds to 7
    /// here.
    /// </summary>
    public enum WeekdaysDropdown
    {
        Monday = 1,
        Tuesday = 2,
        Wednesday = 3,
        Thursday = 4,
        Friday = 5,
        Saturday = 6,
        Sunday = 7,
    }
    /// <summary>
    /// Hours_and_Minutes is 1 here but 2 in Holiday_Sick_Day_DisplayUnit, so the two unit enums
    /// cannot be compared by number.
    /// </summary>
    public enum DurationDisplayUnits
    {
        Hours_and_Minutes = 1,
        Decimal_Equivalent = 2
    }
    /// <summary>
    /// Half_Day is 0 and Full_Day is 1.
    /// </summary>
    public enum BookingDayFullOrHalf
    {
        Half_Day = 0,
        Full_Day = 1,
    }
    public enum Reduce_E_H_S_DayUnit
    {
        Reduce_Employee_Holidays = 1,
        Reduce_Employee_Sick_days = 2,
        No_Reduction = 3,
    }
    /// <summary>
    /// Days is 1 and Hours_and_Minutes 2, the reverse of DurationDisplayUnits.
    /// </summary>
    public enum Holiday_Sick_Day_DisplayUnit
    {
        Days = 1,
        Hours_and_Minutes = 2,
    }
    public enum AbsenceBookingOption
    {
        Calculate_Hours_From_Daily_Settings = 1,
        Use_Hours_For_booking = 2,
    }

    public enum ClassificationDropdown
    {
        Branch = 1,
        Department = 2,
        Designation = 3,
        Grade = 4
    }

    public enum ClockingDevices
    {
        Anviz_Fingerprint_Terminal = 1,
        Hanvon_Face_Scanner = 2,
        Handreader = 3,
        Anviz_Proximity_Card = 4,
        CSVReader = 5
    }

    #endregion
}
