/*
 * Outgoing message holder with an int Type, text and a BitmapImage.
 */
using System.Windows.Media.Imaging;

namespace CYSAVEX.Model
{
    public class SendMessageInfo
    {
        public int Type { get; set; }

        public string SendText { get; set; }

        public BitmapImage SendImage { get; set; }
    }
}
