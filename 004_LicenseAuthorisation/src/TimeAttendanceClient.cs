namespace EncryptionDecryption { }
namespace TimeAttendanceClient { }
