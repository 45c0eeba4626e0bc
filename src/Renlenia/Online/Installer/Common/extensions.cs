/*
 * Turns a size in bytes into a short string with a unit, such as "1.5 KB".
 */
namespace Renlenia.Online.Installer.Common
{
    public static class Extensions
    {
        public static string ToShortFormatSize(double size)
        {
            var units = new[] { "B", "KB", "MB", "GB", "TB", "PB" };
            int i;
            // For 1536, one division gives 1.5 at KB, and "0.#" prints "1.5 KB". Sizes past PB
            // stay in PB.
            for (i = 0; i < units.Length - 1; size /= 1024, ++i)
            {
                if (!(size >= 1024)) break;
            }
            return size.ToString("0.#") + " " + units[i];
        }
    }

}
