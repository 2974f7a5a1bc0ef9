namespace EncryptionDecryption { }
namespace TimeAttendanceClient { }
namespace TA.AuthenticationLibrary { }
namespace TA.BusinessLogicLayer { }
namespace TA.ClientData { }
namespace TimeAttendanceManager { }
namespace TimeWatchDAL { }
namespace TimeWatchBusinessLayer { }
