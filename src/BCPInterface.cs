namespace AlraLio.IntelliTraxBCP
{
    /// <summary>
    /// Underlying values are fixed by declaration order, so LEADING is 0 and TRAILING is 1.
    /// </summary>
    public enum ESheetEdge : int
    {
        LEADING,
        TRAILING,
    }

    public enum EPayloadType : int
    {
        DAS,
        TRACKING,
        STATION,
        RESERVED
    }

    public enum EPayloadSolicition : int
    {
        DIRECT,
        ASYNCHRONOUS
    }

    /// <summary>
    /// Values follow declaration order from 0, so inserting a member shifts every later code.
    /// </summary>
    public enum EPayloadStatus : int
    {
        COMMAND,             // processing commands from client
        RESPONSE_PROCESS,    // process response data from server
        RESPONSE_FINISHED_SUCCESS,   // command has been process by server, response data has been filled.
        RESPONSE_ERROR      // some error occurred.
    }

}   // end namespace AlraLio.IntelliTraxBCP
