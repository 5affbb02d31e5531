/*
 * Contract for an SNMP authentication digest: it derives a key from a password and engine ID,
 * computes hashes over byte ranges, and writes or verifies the authentication field inside a whole
 * message, exposing the digest length and name.
 */
namespace teste
{
    public interface IAuthenticationDigest
    {
        void authenticateOutgoingMsg(byte[] userPassword, byte[] engineId, MutableByte wholeMessage, int authFieldOffset);
        byte[] authenticate(byte[] userPassword, byte[] engineId, byte[] wholeMessage);
        byte[] authenticateMessage(byte[] data, int offset, int length);
        int DigestLength { get; }
        bool authenticateIncomingMsg(byte[] authenticationSecret, byte[] engineId, byte[] authenticationParameters, MutableByte wholeMessage);
        byte[] PasswordToKey(byte[] passwordString, byte[] engineID);
        byte[] ComputeHash(byte[] data, int offset, int count);
        string Name { get; }
    }
}
