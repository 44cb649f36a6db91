interface ICommand200Handler
{
    /// <summary>
    /// Returns the outcome; on any return error must have been assigned, as out requires.
    /// </summary>
    bool Command200(CommonHartCmd.IHartModemDriver modem, byte token,
        byte command, ushort state_word,
         byte[] request_data, byte[] response_data, out byte error);
}
