namespace teste
{
    /// <summary>
    /// An IPv4 address of this computer and the broadcast address of its network.
    /// </summary>
    public class FullAddressVO
    {
        public string IPAddress;
        public string BroadcastAddress;
    }
}
