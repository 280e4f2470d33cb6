namespace EwAPI
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid attribute gives this enum a fixed identity in the COM type library. Because COM
    /// clients and the host pass these members as plain integers, the numbers must never be
    /// renumbered or reused.
    /// </summary>
    [Guid("1C26C26A-39A0-41F2-A72B-BCAE13FF8421")]
    public enum EwDialogManagerType
    {
        /// <summary>
        /// Numbering starts at 1, so a zero-initialized field of this type holds no named member.
        /// Code that checks for a valid dialog must not treat 0 as kEwDialogUnknown.
        /// </summary>
        kEwDialogUnknown = 1,
        kEwDialogProjectManager = 2,
        kEwDialogSymbolManager = 3,
        kEwDialogCabinetLayout2DManager = 4,
        kEwDialogTerminalManager = 5,
        kEwDialogTitleBlockManager = 6,
        kEwDialogMacroManager = 7,
        kEwDialogCableReferenceManager = 8,
        kEwDialogManufacturerPartManager = 9,
        kEwDialogWireTerminationTypeManager = 10,
        kEwDialogTerminalTypeManager = 11,
        kEwDialogLibrariesManager = 12,
        kEwDialogClassificationManager = 13,
        kEwDialogWireStyleManager = 14,
        kEwDialogLineDiagramManager = 15,
        kEwDialogDrawingStyleManager = 16,
        kEwDialogPLCDrawingManager = 17,
        kEwDialogTerminalStripDrawingManager = 18,
        kEwDialogConnectorManager = 19,
        kEwDialogCrossReferenceManager = 20,
        kEwDialogReportManager = 21,
        kEwDialogDesignRuleManager = 22,
        kEwDialogUserDataManager = 23,
        kEwDialogImportDataManager = 24,
        kEwDialogDataReplacementManager = 25,
        kEwDialogExcelImportExportManager = 26,
        kEwDialogPaletteManager = 27,
        kEwDialogConnectionLabelManager = 28	
    }

    /// <summary>
    /// Return of functions
    /// </summary>
    [Guid("D6BF36DD-8502-48A4-83BA-F29941493E2E")]
    public enum EwErrorCode
    {
        /// <summary>
        /// This is the only negative code. EW_NO_ERROR is 0 and every failure is positive, so a
        /// caller can test for success by comparing with EW_NO_ERROR, not by checking the sign of
        /// the value.
        /// </summary>
        EW_NOT_IMPLEMENTED = -1,

        /// <summary>
        /// Call was successful
        /// </summary>
        EW_NO_ERROR = 0,

        /// <summary>
        /// Undefined error
        /// </summary>
        EW_UNDEFINED_ERROR = 1,

        /// <summary>
        /// The specified parameters are not correct
        /// </summary>
        EW_BAD_INPUTS = 2,

        /// <summary>
        /// The file was not founded
        /// </summary>
        EW_FILE_NOT_FOUND = 3,

        /// <summary>
        /// The file is not Valid
        /// </summary>
        EW_INVALID_FILE = 4,

        /// <summary>
        /// writing operation was unsuccessful
        /// </summary>
        EW_CAN_NOT_WRITE = 5,

        /// <summary>
        /// Database connection fails
        /// </summary>
        EW_DATABASE_CONNECTION_ERROR = 6,

        /// <summary>
        /// Database has not created
        /// </summary>
        EW_DATABASE_CREATION_ERROR = 7,

        /// <summary>
        /// Object does not exist
        /// </summary>
        EW_DOES_NOT_EXIST_ERROR = 8,

        /// <summary>
        /// Object is not valid
        /// </summary>
        EW_INVALID_OBJECT = 9,

        /// <summary>
        /// Function call is not valid wile it depends to one or more previous function calls
        /// </summary>
        EW_INVALID_CALL = 10,

        /// <summary>
        /// File operation fails
        /// </summary>
        EW_CANNOT_COPY_FILE = 11,

        /// <summary>
        /// File can not be created
        /// </summary>
        EW_CANNOT_CREATE_FILE = 12,

        /// <summary>
        /// This object is marked as inserted, it must be removed from the current container before inserting in a new one
        /// </summary>
        EW_OBJECT_ALREADY_INSERTED = 13,

        /// <summary>
        /// Current container is not valid and the insertion was not successful
        /// </summary>
        EW_INSERTION_FAILED = 14,

        /// <summary>
        /// Object already exist in the current container
        /// </summary>
        EW_OBJECT_ALREADY_EXISTS = 15,

        /// <summary>
        /// Define a valid name for the object
        /// </summary>
        EW_INVALID_NAME = 16,

        /// <summary>
        /// folder is not empty so it is not possible to delete  
        /// </summary>
        EW_FOLDER_ISNOT_EMPTY = 17,

        /// <summary>
        /// Codes 18 through 24 have no summary, so their meaning comes only from their names. The
        /// values are fixed and must stay in sequence with their neighbours.
        /// </summary>
        EW_INVALID_CONNECTIONTYPE = 18,

        EW_NO_ACTIVEPROJECT = 19,

        EW_PROJECT_NOTOPENED = 20,

        EW_OUT_OF_MEMORY = 21,

        EW_OBJECT_NOT_FOUND = 22,

        EW_CANNOT_CONNECT = 23,

        EW_INVALID_ID = 24,

        /// <summary>
        /// it is not included by your license
        /// </summary>
        EW_OUT_OF_SCOPE = 25,

        /// <summary>
        /// Hasn't been implement yet.
        /// </summary>
        EW_API_NOT_SUPPORTED = 26,

        /// <summary>
        /// In somehow obvious cause you might not be able to open the project, please review the project or send it to support.
        /// </summary>
        EW_CANNOT_OPEN_PROJECT = 27,

        /// <summary>
        /// In somehow obvious cause you might not be able to close the project, please review the project or send it to support.
        /// </summary>
        EW_CANNOT_CLOSE_PROJECT = 28,

        /// <summary>
        /// Operation was canceled by lake of memory
        /// </summary>
        EW_OPERATION_CANCELED = 29,

        /// <summary>
        /// This Resolution does not exist in this library
        /// Usually this error happen because the LibraryImportVersion attribute mismatch with current library.
        /// Change the attribute value to the appropriate value.
        /// </summary>
        EW_NO_IMPORT_LIBRARY_EXIST = 30,

        /// <summary>
        /// This library cannot be initialized
        /// </summary>
        EW_CANNOT_INITIALIZE = 31,
        
        /// <summary>
        /// New codes continue the count after the last assigned value. A new member should take the
        /// next free number, 55, so that no existing code changes meaning for callers already
        /// compiled against it.
        /// </summary>
        EW_CANNOT_CONNECT_PARSER = 32,
        
        EW_MACROFILTERS_NOT_INITIALIZED = 33,
        
        /// <summary>
        /// invalid index number
        /// </summary>
        EW_INVALID_INDEX = 34,

        EW_CANNOT_REMOVE = 35,

        EW_FILE_FROM_HIGHER_VERSION = 36,

        EW_FOLDER_NOT_FOUND = 37,

        EW_NO_ENVIRONMENT_AVAILABLE = 38,

        EW_INVALID_LICENSE = 39,
        
        EW_LICENSE_WITHOUT_API_OPTION = 40,
        
        EW_ERROR_WINDCHILL_LICENSE = 41,
        
        EW_NO_PROJECT_OPENED_BY_SOMEONE_ELSE = 42,
        
        EW_CANNOT_DROP_DATABASE = 43,
        
        EW_CANNOT_DELETE_FOLDER = 44,
        
        EW_PROJECT_OPENED = 45,
        
        /// <summary>
        /// It could be because you have not properly right for running
        /// the command or since you have not project open
        /// </summary>
        EW_INVALID_RIGHT = 46,
        
        EW_ALREADY_OPEN = 47,      
        
        EW_CANNOT_OPEN = 48,

        EW_CANNOT_CLOSE = 49,

        EW_INVALID_USER = 50,

        EW_NO_DATA = 51,

        EW_NO_WRITE_PERMISSION = 52,

        EW_BAD_CONTEXT = 53,

        /// <summary>
        /// EW_NO_ACTIVEDOCUMENT is the highest code, 54. A caller that maps codes through an array
        /// or a range check must allow 0 to 54 and also -1.
        /// </summary>
        EW_NO_ACTIVEDOCUMENT = 54,
    }

    /// <summary>
    /// The pixel size in each comment is the side of a square image. The enum value is an index
    /// into the size list, not the pixel count; for example, kButtonSize48 is 5, not 48.
    /// </summary>
    [Guid("12BD7329-A5E7-4302-857F-25AAADE6FB02")]
    public enum EwRibbonButtonSize
    {
        /// <summary>
        /// -1 marks a size that could not be determined. The real sizes run 0 to 7 in increasing
        /// pixel order, so code that picks the nearest size by comparing values must exclude this
        /// one first.
        /// </summary>
        kButtonSizeUndefined = -1,              //Unknown size
        kButtonSize16 = 0,                      //16  Snowflake           (16 x 16)
        kButtonSize20 = 1,                      //20                      (20 x 20)
        kButtonSize24 = 2,                      //24                      (24 x 24)
        kButtonSize32 = 3,                      //32  Windows XP          (32 x 32)
        /// <summary>
        /// Declared without an initializer, so C# gives it the previous member's value plus one:
        /// kButtonSize32 is 3, so this is 4. That keeps the run 0 to 7 unbroken; inserting a member
        /// above it without a value would shift this one and collide with kButtonSize48.
        /// </summary>
        kButtonSize40,                          //40                      (40 x 40)
        kButtonSize48 = 5,                      //48  Windows Vista       (48 x 48)
        kButtonSize64 = 6,                      //64                      (64 x 64)
        kButtonSize80 = 7                       //80                      (80 x 80)
    }

    [Guid("0A6AB9A4-B866-419D-82BD-DEF23B63C567")]
    public enum EwRibbonControlType
    {
        /// <summary>
        /// kControlError is -1 and reports a failed lookup or creation. It is not a control that
        /// can be placed on the ribbon; valid kinds run 0 to 10.
        /// </summary>
        kControlError = -1,
        kControlButton = 0,
        kControlPopup = 1,
        kControlButtonPopup = 2,
        kControlSplitButtonPopup = 3,
        kControlComboBox = 4,
        kControlEdit = 5,
        kControlCustom = 6,
        kControlLabel = 7,
        kControlCheckBox = 8,
        kControlGallery = 9,
        kControlRadioButton = 10,
    }
}
