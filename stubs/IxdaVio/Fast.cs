// STAND-IN for IxdaVio's Fast (the library can't be had here), written for this project; it is not
// the real library. Turns bytes into hexadecimal digits, in order, with no separators.
using System.Text;

namespace IxdaVio
{
    public static class Fast
    {
        public static string ToHexString(byte[] bytes)
        {
            StringBuilder hex = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                hex.Append(b.ToString("X2"));
            }
            return hex.ToString();
        }
    }
}
