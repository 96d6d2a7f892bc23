using System.Drawing;
using System.IO;

namespace CYSAVEX.Client.Properties
{
    /// <summary>
    /// The client's resources, read from the files embedded under Resources/. The art and sounds
    /// are missing from this code base: those files are blank placeholders, and a picture with no
    /// file at all (the emoji) is a blank one.
    /// </summary>
    internal static class Resources
    {
        internal static string version_str
        {
            get { return "版本号：{0}"; }
        }

        internal static Bitmap pic_failed_100
        {
            get { return GetImage("pic_failed_100"); }
        }

        internal static Bitmap pic_completed_100
        {
            get { return GetImage("pic_completed_100"); }
        }

        internal static Stream msg
        {
            get { return Open("msg.wav"); }
        }

        internal static Stream system
        {
            get { return Open("system.wav"); }
        }

        internal static Bitmap GetImage(string name)
        {
            var stream = Open(name + ".png");
            return stream == null ? new Bitmap(24, 24) : new Bitmap(stream);
        }

        private static Stream Open(string file)
        {
            return typeof(Resources).Assembly.GetManifestResourceStream("CYSAVEX.Client.Resources." + file);
        }
    }
}
