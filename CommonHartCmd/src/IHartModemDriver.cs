/*
 * Sends the first length bytes of a frame, fills reply and reports the bytes received; one
 * overload adds a timeout.
 */
namespace CommonHartCmd
{
    public interface IHartModemDriver
    {
        bool SendFrame(byte[] frame, int length, byte[] reply, out int received);
        bool SendFrame(byte[] frame, int length, byte[] reply, out int received, int timeOut);
    }
}
