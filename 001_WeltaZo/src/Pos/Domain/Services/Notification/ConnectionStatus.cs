namespace Pos.Domain.Services.Notification
{
    /// <summary>
    /// What a check of the manifest service's address found.
    /// </summary>
    internal enum ConnectionStatus
    {
        Success,
        Unauthorised,
        ConnectionFailed
    }
}
