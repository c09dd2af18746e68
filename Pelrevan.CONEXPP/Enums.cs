namespace Pelrevan.CONEXPP.Enums
{
    /// <summary>
    /// Return codes of the communication layer.
    /// </summary>
    public enum ErrorCodes
    {
        COM_OK = 0
    }
}
