namespace HTMLEditor.HtmlEditorControl.Domain.BOs.UserOptions
{
    /// <summary>
    /// The FTP server that local images and files of a document are uploaded to, and the web
    /// address under which the uploaded files are then referenced.
    /// </summary>
    public class FTPSettings
    {
        public enum ConnectionModes
        {
            ActiveMode,
            PassiveMode
        }

        public FTPSettings()
        {
            ConnectionMode = ConnectionModes.PassiveMode;
            Timeout = 4000;
        }

        public ConnectionModes ConnectionMode { get; set; }
        public string Host { get; set; }
        public int? Port { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string RemoteFolderPath { get; set; }
        public string UrlOfTheRemoteFolderPath { get; set; }
        /// <summary>Milliseconds.</summary>
        public int Timeout { get; set; }
    }
}
