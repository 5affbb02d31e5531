namespace teste
{
    /// <summary>
    /// 32-bit unsigned SNMP value; its value is a uint. Gauge32, TimeTicks and Counter32 reuse it
    /// under their own tags.
    /// </summary>
    internal class SnmpAsnUnsignedInteger : AsnType
    {
        private uint _value;

        public SnmpAsnUnsignedInteger()
        {
            _tag = SnmpAsnType.UnsignedInteger;
        }

        public SnmpAsnUnsignedInteger(uint value)
            : this()
        {
            _value = value;
        }

        public override object Value
        {
            get { return _value; }
        }

        protected override void EncodeContent(MutableByte content)
        {
            content.Append(UnsignedBytes(_value, true));
        }

        public override void DecodeContent(AsnApplication application, byte[] data, int offset, int length)
        {
            // Read unsigned, so an agent that drops the leading zero byte still gives the right number.
            _value = (uint)ReadUnsigned(data, offset, length);
        }
    }

    /// <summary>
    /// SNMP Gauge32.
    /// </summary>
    internal class SnmpAsnGauge32 : SnmpAsnUnsignedInteger
    {
        public SnmpAsnGauge32()
        {
            _tag = SnmpAsnType.Gauge32;
        }
    }

    /// <summary>
    /// SNMP TimeTicks (hundredths of a second).
    /// </summary>
    internal class SnmpAsnTimerTicks : SnmpAsnUnsignedInteger
    {
        public SnmpAsnTimerTicks()
        {
            _tag = SnmpAsnType.TimerTicks;
        }
    }
}
