namespace MIMETypes
{
    /// <summary>
    ///     Identifies the type of a resource.
    /// </summary>
    public enum ContentType
    {
        /// <summary>
        ///     Application type.
        /// </summary>
        Application = 1,
        /// <summary>
        ///     Audio type.
        /// </summary>
        Audio,
        /// <summary>
        ///     Example type.
        /// </summary>
        Example,
        /// <summary>
        ///     Image type.
        /// </summary>
        Image,
        /// <summary>
        ///     Message type.
        /// </summary>
        Message,
        /// <summary>
        ///     Model type.
        /// </summary>
        Model,
        /// <summary>
        ///     Multi-Part type.
        /// </summary>
        Multipart,
        /// <summary>
        ///     Text type.
        /// </summary>
        Text,
        /// <summary>
        ///     Video type.
        /// </summary>
        Video
    }
}
