using System.Drawing;
using System.Reflection;
using System.IO;

namespace DormeRa.SyncClient
{
    public static class Resource
    {
        public static Stream Stream(string resource)
        {
            // Names resolve under the Content folder; an unknown name yields a null stream.
            return Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("DormeRa.SyncClient.Content.{0}", resource));
        }
        public static Image Image(string resource)
        {
            // The stream stays open for the image's lifetime, which GDI+ requires.
            return Bitmap.FromStream(Stream(resource));
        }

        public static Icon Icon(string resource)
        {
            // The icon copies its data, so the stream is closed once it is made.
            using (var stream = Stream(resource))
            {
                return new Icon(stream);
            }
        }
    }
}
