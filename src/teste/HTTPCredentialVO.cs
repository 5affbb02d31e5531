namespace teste
{
    /// <summary>
    /// The user and password of a printer's web interface.
    /// </summary>
    public class HTTPCredentialVO
    {
        public long HTTPCredentialID;
        public string Description;
        public string UserName;
        public string Password;
    }
}
