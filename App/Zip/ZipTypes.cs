using System;

namespace nD7ibWG7pGT4ErI9FJJ {
    /// <summary>
    /// A broken or overfull extra-data buffer.
    /// </summary>
    internal class n4sRZ8GeLTE8ZofysVt : Exception {
        public n4sRZ8GeLTE8ZofysVt(string message) : base(message) {
        }
    }
}

namespace zTbkJoGMAFRLRgqlF9D {
    /// <summary>
    /// One tagged block of extra data: its id and its bytes.
    /// </summary>
    internal class euqs86GgBLU9Hw7lAWk {
        private readonly int id;

        private readonly byte[] data;

        public euqs86GgBLU9Hw7lAWk(int id, byte[] data) {
            this.id = id;
            this.data = data;
        }

        public int b4H4qedOVSv() {
            return id;
        }

        public byte[] qc64qNIC7rG() {
            return data;
        }
    }
}
