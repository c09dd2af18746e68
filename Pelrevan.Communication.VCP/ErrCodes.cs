/*
 * Defines integer result codes: zero means no error, one means the client is busy, and negative
 * values name client, write, read and query failures.
 */
namespace Pelrevan.Communication.VCP
{
    public class ErrCodes
    {
        #region Error codes definitions

        //Internal use error codes.
        public const int ERROR_NO_ERROR = 0;
        public const int ERROR_CLIENT_BUSY = 1;
        public const int ERROR_CLIENT_ERROR = -1;
        public const int ERROR_CLIENT_UNKNOWN = -2;
        public const int ERROR_WRITING = -3;
        public const int ERROR_READING = -4;
        public const int ERROR_QUERY = -5;

        #endregion
    }
}
