/*
 * Accumulates bytes in the order they are appended. Length counts them, and each read of Value
 * returns a new array copy, so changing that array leaves the buffer as it was.
 */
using System.Collections.Generic;

namespace teste
{
    /// <summary>
    /// Growable byte buffer the BER encoding writes into.
    /// </summary>
    public class MutableByte
    {
        private readonly List<byte> _buffer = new List<byte>();

        public int Length
        {
            get { return _buffer.Count; }
        }

        public byte[] Value
        {
            get { return _buffer.ToArray(); }
        }

        public void Append(byte value)
        {
            _buffer.Add(value);
        }

        public void Append(byte[] values)
        {
            _buffer.AddRange(values);
        }
    }
}
