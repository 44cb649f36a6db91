interface ICommand200Handler
{
    /// <summary>
    /// Returns the outcome; on any return replyNob must have been assigned, as out requires.
    /// </summary>
    bool Command200(CommonHartCmd.IHartModemDriver port, byte cmd,
        byte nob, ushort addr,
         byte[] data, byte[] replyData, out byte replyNob);
}
