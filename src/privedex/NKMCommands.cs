namespace privedex
{
    /// <summary>
    /// Error codes reported back by the STMF103 controller; 0x41 to 0x44 come from the I2C link to
    /// the module and 0x45 means the active interface does not suit the command.
    /// </summary>
    public enum STMF103ErrorType
    {
        /// <summary>
        /// No error
        /// </summary>
        NO_ERROR = 0x00,

        /// <summary>
        /// I2C Device doesn't respond
        /// </summary>
        I2C_DEVICE_NOT_RESPONDING = 0x41,

        /// <summary>
        /// I2C Device Write Error
        /// </summary>
        I2C_DEVICE_WRITE_ERROR = 0x42,

        /// <summary>
        /// I2C Device Read error
        /// </summary>
        I2C_DEVICE_READ_ERROR = 0x43,

        /// <summary>
        /// I2C Read Timeout
        /// </summary>
        I2C_DEVICE_READ_TIMEOUT = 0x44,

        /// <summary>
        /// Interface selected is incorrect
        /// </summary>
        WRONG_INTERFACE_SELECTED = 0x45,

        /// <summary>
        /// Command code is wrong
        /// </summary>
        UNKNOWN_COMMAND = 0xA0   // 160

    };

    /// <summary>
    /// Communication interfaces of the NKM
    /// </summary>
    public enum NKMCommunicationType
    {
        /// <summary>
        /// The numeric values are sent to and read from the device, so they must not be renumbered.
        /// </summary>
        I2C = 0,
        SPI = 1,
        BOOTLOADER = 2,
        UART = 3,
        Unknown = 4
    }

    /// <summary>
    /// Modes in which the device can be opened
    /// </summary>
    public enum NKMDeviceOpenMode
    {
        /// <summary>
        /// Target opens the module for normal commands; Bootloader opens it for reading or writing
        /// its program image.
        /// </summary>
        Target = 0,
        Bootloader = 1
    }

    /// <summary>
    /// Enumerates the commands you can send to the STMF103 controller
    /// </summary>
    public enum NKMDeviceCommandType
    {
        /// <summary>
        /// Turns on the device LEDs or gets their status
        /// </summary>
        LED_STATUS = 0xfe,                          // (254)

        /// <summary>
        /// Turns the device LEDs on
        /// </summary>
        LED_ON = 0xfa,                              // (250)

        /// <summary>
        /// Turns the device LEDs off
        /// </summary>
        LED_OFF = 0xfb,                             // (251)

        /// <summary>
        /// Checks if NKM is present inside the card reader layout
        /// </summary>
        NKM_PRESENT = 0xC0,                          // (192)

        /// <summary>
        /// Powers up the NKM, sets the appropriate communication speed
        /// </summary>
        NKM_POWERUP = 0xC1,                          // (193)

        /// <summary>
        /// Powers down the NKM
        /// </summary>
        NKM_POWEROFF = 0xC2,                         // (194)

        /// <summary>
        /// Gets NKM's communication interface type and status
        /// </summary>
        NKM_INTERFACE_GET = 0xC3,                    // (195)

        /// <summary>
        /// Sends a single command to NKM.
        /// </summary>
        NKM_COMMAND = 0xC4,                         // (196)

        /// <summary>
        /// Sets one of the NKM's communication interfaces
        /// </summary>
        NKM_INTERFACE_SET = 0xC5,                    // (197)

        /// <summary>
        /// Gets the voltage level on the NKM_Power filtering capacitor
        /// </summary>
        NKM_VOLTAGE = 0xC6,                          // (198)

        /// <summary>
        /// Gets current NKM's bitrate
        /// </summary>
        NKM_BITRATE_GET = 0xC7,                      // (199)

        /// <summary>
        /// Sets NKM's bitrate
        /// </summary>
        NKM_BITRATE_SET = 0xC8,                      // (200)

        /// <summary>
        /// Reads the HEX data from the NKM
        /// </summary>
        NKM_BOOTLOADER_READ = 0xC9,                  // (201)

        /// <summary>
        /// Writes the HEX data to the NKM
        /// </summary>
        NKM_BOOTLOADER_WRITE = 0xCA,                 // (202)

        /// <summary>
        /// Writes the parameters to the device's NV storage
        /// </summary>
        NKM_WRITE_PARAMETERS = 0xCB,                 // (203). Used to write various parameters to the NV storage. 
                                                     // The data recieved has the following format: 
                                                     // [PARAMETER]         [SIZE]  [FORMAT]     
                                                     // ADC_Z_POINTS        8  x 2    unsigned int   
                                                     // ADC_W_POINTS        8  x 2    unsigned int 
                                                     // TEMPERATURE_SENSOR  8  x 4    float
                                                     // VOLTAGE_LEVELS      1  x 4    float
                                                     // CURRENT_LEVELS      1  x 4    float

        
        NKM_READ_PARAMETERS = 0xCD,                  // (205). Used to read the parameters from NV storage. 
                                                     // The data recieved has the same format (see above). 
                                                     
        SD_GET_NUM_FILES = 0xE0,                     // 224 - Gets number of files in current directory
        /// <summary>
        /// The SD commands work relative to a current directory and current file held on the
        /// device, so SD_CHANGE_CURR_DIR and SD_OPEN_FILE must come before listing, reading or
        /// writing.
        /// </summary>
        SD_GET_NUM_DIRECTORIES = 0xE1,               // 225 - Gets number of directories in current directory
        SD_GET_DIRECTORY_NAME = 0xE2,                // 226 - Gets a directory name, directories
        SD_GET_FILE_NAME = 0xE3,                     // 227 - Gets a file name from the current dir
        SD_CREATE_DIR = 0xE4,                        // 228 - Creates a new directory
        SD_OPEN_FILE = 0xE6,                         // 230 - Changes the current file within current dir
        SD_CLOSE_FILE = 0xE7,                        // 231 - Closes the current file
        SD_READ_FILE = 0xE8,                         // 232 - Reads current file 
        /// <summary>
        /// Kept only so the code stays defined; new writes go through SD_WRITE_FILE_EX.
        /// </summary>
        SD_WRITE_FILE = 0xE9,                        // 233 - Writes to a file (deprecated)
        SD_DELETE_FILE = 0xEA,                       // 234 - Deletes a file
        SD_DELETE_DIR = 0xEB,                        // 235 - Deletes a directory and all its content
        SD_RENAME = 0xEC,                            // 236 - renames a file or a directory
        SD_CHANGE_CURR_DIR = 0xED,                   // 237 - Changes current working directory
        SD_WRITE_FILE_EX = 0xEE,                     // 238 - Writes to a file


        /// <summary>
        /// Shares the value 0xA0 with STMF103ErrorType.UNKNOWN_COMMAND, so a response byte has to
        /// be read in context to tell a command echo from that error.
        /// </summary>
        NKM_LOAD_NV = 0xA0,                          // 160 - Loads the NV contents from file.  Used for debug purposes only.

        /// <summary>
        /// Display diagnostics take codes 0xB0 to 0xB2, apart from the module and SD ranges.
        /// </summary>
        NKM_DISPLAY_DATA8 = 0xB0,                    // LCD display diagnostics - Displays 8 characters on LCD

        NKM_DISPLAY_ON = 0xB1,                       // LCD display diagnostics - turns LCD back light on

        NKM_DISPLAY_OFF = 0xB2,                      // LCD display diagnostics - turns LCD back light off
        
        /// <summary>
        /// A single voltage applies to both the Z and W outputs; they cannot be set separately with
        /// this code.
        /// </summary>
        NKM_SET_OUTPUT_VOLTS = 0xD0                  // 208 - Sets NKM's analog output voltage, same for Z and W
    }
}
