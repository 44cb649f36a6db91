// ReSharper disable once CheckNamespace
namespace MPT2HartCmd2
{
    public struct UserTableInfo
    {
        /// <summary>
        /// Reads four consecutive bytes from index on: status, record count, max, min. For example,
        /// index 5 reads bytes 5 to 8, so the buffer must hold index+4 bytes.
        /// </summary>
        public UserTableInfo(byte[] buffer, int index)
        {
            // The cast keeps any combination of status bits as it is.
            _status = (UserTableInfoStatusFlags)buffer[index++];
            _noOfRecords = buffer[index++];
            _max = buffer[index++];
            _min = buffer[index];
        }

        private UserTableInfoStatusFlags _status;

        private byte _noOfRecords;

        private byte _max;

        private byte _min;

        public UserTableInfoStatusFlags Status
        {
            get { return _status; }
        }

        public byte NoOfRecords
        {
            get { return _noOfRecords; }
        }

        public byte Max
        {
            get { return _max; }
        }

        public byte Min
        {
            get { return _min; }
        }
    }
}
