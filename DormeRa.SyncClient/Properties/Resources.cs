namespace DormeRa.SyncClient.Properties {
    
    
    /// <summary>
    /// The program's images, read from files embedded beside this class
    /// (DormeRa.SyncClient.Properties.*).
    /// </summary>
    internal class Resources {
        
        internal static global::System.Drawing.Bitmap certificate {
            get {
                return new global::System.Drawing.Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("DormeRa.SyncClient.Properties.certificate.png"));
            }
        }
    }
}
