namespace TimeAttendanceClient { }
