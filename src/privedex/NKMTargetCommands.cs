namespace privedex
{
    /// <summary>
    /// These commands are sent to NKM-K (or whichever Nav Module) through STMF103 device
    /// </summary>
    public enum NKMCommandType : byte
    {
        /// <summary>
        /// Returns the current epoch time of NKM
        /// </summary>
        GET_DATETIME = 0x04,

        /// <summary>
        /// Authenticates external entity based on its certificate
        /// </summary>
        EXTERNAL_AUTHENTICATE = 0x44,      // 68

        /// <summary>
        /// Authenticates NKM itself
        /// </summary>
        INTERNAL_AUTHENTICATE = 0x43,      // 67

        /// <summary>
        /// Gets NKM private key identificators, to be used for EXTERNAL_AUTHENTICATE
        /// </summary>
        GET_KEY_IDS = 0x4b,                 // 75

        /// <summary>
        /// Verifies given X.509 certificate
        /// </summary>
        VERIFY_CERTIFICATE = 0x42,          // 66

        /// <summary>
        /// Selects a key to be used with INTERNAL_AUTHENTICATE command
        /// </summary>
        SELECT_KEY = 0x4a,                  // 74

        /// <summary>
        /// Makes the navigation module capable of working with other navmod function.  Any navmod function (except system) given while navigation card 
        /// is not inserted prompts an error
        /// </summary>
        INSERT_CARD = 0x40,                 // 64

        /// <summary>
        /// Makes the navigation module incapable of functioning
        /// </summary>
        REMOVE_CARD = 0x41,                 // 65

        /// <summary>
        /// Gets a certificate from a list of certificates
        /// </summary>
        GET_CERTIFICATE = 0x49,             // 73

        /// <summary>
        /// Retrieves the version string in response, useful to test the connectivity on all layers
        /// </summary>
        GET_VERSION_STRING = 0x02,

        /// <summary>
        /// Retrieves last error information (for debug purposes or systems monitoring)
        /// </summary>
        LAST_ERROR_INFO = 0x31,

        /// <summary>
        /// Returns NKM status information
        /// </summary>
        STATUS = 0x32,                  // 50

        /// <summary>
        /// Returns the navigation receiver configuration; the serial number is at [8, 4]
        /// </summary>
        GET_CONF = 0x62,                // 98

        /// <summary>
        /// Get activation data (i.e., what is the state of activation, if the unit has been activated, etc.)
        /// </summary>
        ACTIVATION_DATA_NKM = 0x33,     // 51

        /// <summary>
        /// Deprecated, see above
        /// </summary>
        LAST_ERROR = 0x31,                  // 49

        /// <summary>
        /// Gets the latest navigation positions. This command returns three sets of data, which are X (int - 4 bytes), Y (int - 4 bytes), T (int - 4 bytes) which is 12 bytes in total
        /// </summary>
        GET_NAV_POSITION = 0x61,            // 97

        /// <summary>
        /// Use this command to forcibly mark the navigation card fault.  This operation will be reversed only after NKM power cycle.
        /// </summary>
        ADD_FAULT_RECORD = 0x57,            // 87

        /// <summary>
        /// Use this command to transition to NCM mode - Activation not required
        /// </summary>
        NEW_NCM_MODE = 0x37,                // 55

        /// <summary>
        /// Adds the fault record.
        /// <para>Deprecated, please see: <see cref="ADD_FAULT_RECORD"/></para>
        /// </summary>
        STARTUP_EVENT = 0x57                // 87
    }

    /// <summary>
    /// Delegate returning a string
    /// </summary>
    public delegate string StringAction();
}
