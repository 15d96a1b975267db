namespace TIS.Imaging
{
    internal static class Util
    {
        /// <summary>
        /// Writes str into a field of count wide characters. A longer string is cut to count - 1
        /// characters, and a terminating zero always follows.
        /// </summary>
        internal static unsafe void CopySystemStringToBuffer(string str, ushort* buffer, uint count)
        {
            int length = str.Length < (int)count ? str.Length : (int)count - 1;
            for (int index = 0; index < length; index++)
            {
                buffer[index] = str[index];
            }

            buffer[length] = 0;
        }
    }
}
