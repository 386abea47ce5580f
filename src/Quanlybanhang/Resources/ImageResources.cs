namespace Resources
{
    using System.Drawing;

    // The program's images. The original pictures are missing: each is a blank (transparent) placeholder.
    internal static class ImageResources
    {
        internal static Bitmap Checked_Checkbox_256 => Blank();

        internal static Bitmap Unchecked_Checkbox_256 => Blank();

        internal static Bitmap Delete => Blank();

        internal static Bitmap window_close => Blank();

        internal static Bitmap window_restore => Blank();

        internal static Bitmap BanHangPro => Blank();

        internal static Bitmap Save => Blank();

        internal static Bitmap add_icon => Blank();

        internal static Bitmap _null => Blank();

        internal static Bitmap print => Blank();

        internal static Bitmap Search => Blank();

        internal static Bitmap Excel_icon => Blank();

        internal static Bitmap Ban => Blank();

        internal static Bitmap Ban_icon => Blank();

        internal static Bitmap Gop_Ban => Blank();

        internal static Bitmap Gop_Ban_32 => Blank();

        internal static Bitmap chuyen_ban => Blank();

        internal static Bitmap chuyen_ban_32 => Blank();

        private static readonly Bitmap blank = new Bitmap(16, 16);

        private static Bitmap Blank()
        {
            return blank;
        }
    }
}
