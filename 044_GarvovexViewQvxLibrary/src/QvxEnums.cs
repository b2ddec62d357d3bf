namespace GarvovexView.Qvx.QvxLibrary
{
    /// <summary>
    /// The commands the engine sends on the command pipe; the XML names them by member name.
    /// </summary>
    public enum QvxCommand
    {
        QvxConnect,
        QvxExecute,
        QvxEditConnect,
        QvxEditSelect,
        QvxGetExecuteError,
        QvxDisconnect,
        QvxTerminate,
        QvxGenericCommand,
        QvxMultipleExecute,
        // The names the QvConnect helper's side of the bridge uses for the same commands.
        Connect = QvxConnect,
        Execute = QvxExecute,
        GetExecError = QvxGetExecuteError,
        Disconnect = QvxDisconnect,
        Terminate = QvxTerminate
    }

    public enum QvxResult
    {
        QvxOK = 0,
        QvxError,
        QVX_UNKNOWN_ERROR,
        QVX_TABLE_NOT_FOUND,
        QVX_INVALID_QUERY,
        QVX_UNSUPPORTED_COMMAND,
        QVX_PIPE_ERROR,
        QVX_CONNECTION_ERROR
    }

    public enum QvxFieldType
    {
        QVX_SIGNED_INTEGER,
        QVX_UNSIGNED_INTEGER,
        QVX_IEEE_REAL,
        QVX_PACKED_BCD,
        QVX_BLOB,
        QVX_TEXT,
        QVX_QV_DUAL
    }

    public enum QvxFieldExtent
    {
        QVX_FIX,
        QVX_NULL_TERMINATED,
        QVX_ZERO_PADDED,
        QVX_COUNTED,
        QVX_QV_SPECIAL
    }

    public enum QvxNullRepresentation
    {
        QVX_NULL_NEVER,
        QVX_NULL_ZERO_LENGTH,
        QVX_NULL_FLAG_WITH_UNDEFINED_DATA,
        QVX_NULL_FLAG_SUPPRESS_DATA
    }

    /// <summary>Number format type a field carries to the engine.</summary>
    public enum FieldAttrType
    {
        UNKNOWN,
        ASCII,
        INTEGER,
        REAL,
        FIX,
        MONEY,
        DATE,
        TIME,
        TIMESTAMP,
        INTERVAL
    }

    /// <summary>What a command handler did with a request the proxy passed on.</summary>
    public enum QvxCommandProxyFeedback
    {
        NotServed,
        Served,
        Replied
    }

    public enum QvxLogFacility
    {
        Application,
        Audit
    }

    public enum QvxLogSeverity
    {
        Debug,
        Notice,
        Warning,
        Error
    }
}
