namespace Garvovex.Engine
{
    /// <summary>
    /// Identity and basic information of an app.
    /// </summary>
    public interface IAppIdentifier
    {
        string AppName { get; set; }
        string AppId { get; set; }
        int ConnectedUsers { get; set; }
        /// <summary>
        /// File time and file size are doubles as sent by the engine; nothing here converts their
        /// units.
        /// </summary>
        double FileTime { get; set; }
        double FileSize { get; set; }
        NxMeta Meta { get; set; }
        string LastReloadTime { get; set; }
        string Title { get; set; }
        StaticContentUrl Thumbnail { get; set; }
    }
}
