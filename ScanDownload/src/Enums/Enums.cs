namespace ScanDownload.Enums
{
    /// <summary>
    /// Sources for loading scan data; only scanner and file loads have Append variants.
    /// </summary>
    public enum DataLoadType
    {
        FromScanner,
        FromScannerAppend,
        FromFile,
        FromFileAppend,
        FromDatabase,
        ClearAll
    }

    /// <summary>
    /// Defines the data bits enumerator.
    /// </summary>
    public enum DataBitsEnum
    {
        /// <summary>
        /// Each member's value equals its bit count, so an int cast gives the setting directly.
        /// </summary>
        _4 = 4,
        _5 = 5,
        _6 = 6,
        _7 = 7,
        _8 = 8
    }

    /// <summary>
    /// Defines the baud rate enumerator.
    /// </summary>
    public enum BaudRateEnum
    {
        /// <summary>
        /// Member values equal the baud rate, so an int cast gives the port speed.
        /// </summary>
        [StringValue("9600")]
        _9600 = 9600,
        _14400 = 14400,
        _19200 = 19200,
        _28800 = 28800,
        _38400 = 38400,
        _56000 = 56000,
        _128000 = 128000,
        _256000 = 256000
    }


    /// <summary>
    /// Defines the value scan types.
    /// </summary>
    public enum ScanTypeEnum
    {
        Moisture,
        Perm,
        All
    }

    /// <summary>
    /// Defines the scanner types.
    /// </summary>
    public enum ScannerTypeEnum
    {
        CalteVik,
        PermTester,
        PressTuner,
        JetMem,
        LWPermTester,
        Cytenia,
        None
    }
}
