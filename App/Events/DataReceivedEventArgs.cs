/*
 * Event arguments carrying a name fixed at construction and a byte payload that can be supplied
 * later through Data.
 */
using System;
using System.Runtime.CompilerServices;

namespace Events {
    internal class DataReceivedEventArgs : EventArgs {
        private string name;

        private byte[] data;

        public string Name {
            get { return name; }
        }

        public byte[] Data {
            get { return data; }
            set { data = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataReceivedEventArgs(string name) {
            this.name = name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataReceivedEventArgs(string name, byte[] data) {
            this.name = name;
            // Keeps the caller's array reference, so later changes to that array show through
            // Data.
            this.data = data;
        }
    }
}
