/*
 * Carries an error code and optional extra text as plain strings; the constructors only set these
 * properties, and any left unset stay null.
 */
namespace Acomba_wrapper
{
    public class CustomError
    {

        public string errorCode { get; set; }

        public string extraInfo { get; set; }

        #region Constructors

        // Default constructor
        public CustomError()
        {
        }

        public CustomError(string errorCode)
        {
            this.errorCode = errorCode;
        }

        public CustomError(string errorCode, string extraInfo)
        {
            this.errorCode = errorCode;
            this.extraInfo = extraInfo;
        }

        #endregion
    }
}
