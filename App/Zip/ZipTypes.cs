using System;

namespace Zip {
    /// <summary>
    /// A broken or overfull extra-data buffer.
    /// </summary>
    internal class ExtraDataException : Exception {
        public ExtraDataException(string message) : base(message) {
        }
    }

    /// <summary>
    /// One tagged block of extra data: its id and its bytes.
    /// </summary>
    internal class ExtraDataField {
        private readonly int id;

        private readonly byte[] data;

        public ExtraDataField(int id, byte[] data) {
            this.id = id;
            this.data = data;
        }

        public int GetId() {
            return id;
        }

        public byte[] GetData() {
            return data;
        }
    }
}
