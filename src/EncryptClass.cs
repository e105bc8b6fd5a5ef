/*
 * Provides reversible text transforms: a key-based character shift cipher, Base64 over UTF-8
 * bytes, and HTML entity encoding. The transforms are independent, so callers can chain them, for
 * example shifting text and then Base64-encoding the result.
 */
namespace SyraZo.Tools.ConfigDeployIIS
{
    using Microsoft.VisualBasic;
    using System;
    using System.Text;
    using System.Web;
    /// <summary>
    /// Class mã hóa
    /// </summary>
    internal class EncryptClass
    {
        public string EncryptString(string UserKey, string Text, string Action)
        {
            int Temp = 0;
            int iCount = 0;
            int Pos = 0;
            int KeyLen = 0;
            string Result = null;
            KeyLen = UserKey.Length;
            // Both arrays are sized one larger so that indexes match the 1-based positions used by
            // Strings.Mid; slot 0 stays unused.
            int[] Key = new int[KeyLen + 1];
            iCount = 1;
            while (iCount <= KeyLen)
            {
                Key[iCount] = Strings.Asc(Strings.Mid(UserKey, iCount, 1));
                iCount += 1;
            }
            int[] Text_Num = new int[Strings.Len(Text) + 1];
            iCount = 1;
            while (iCount <= Strings.Len(Text))
            {
                Text_Num[iCount] = Strings.Asc(Strings.Mid(Text, iCount, 1));
                iCount += 1;
            }
            if (Action == "ENCRYPT")
            {
                iCount = 1;
                while (iCount <= Strings.Len(Text))
                {
                    // Pos cycles from 1 up to KeyLen-1 and then restarts. With a 3-character key
                    // the positions used are 1, 2, 1, 2 and so on.
                    Pos = ((Pos + 1) >= KeyLen) ? 1 : (Pos + 1);
                    Temp = Text_Num[iCount] + Key[Pos];
                    // This keeps the sum within character range. For example, 122 + 200 = 322
                    // wraps to 67.
                    if (Temp > 255)
                    {
                        Temp -= 255;
                    }
                    Result = Result + Strings.Chr(Temp);
                    iCount += 1;
                }
            }
            else if (Action == "DECRYPT")
            {
                iCount = 1;
                while (iCount <= Strings.Len(Text))
                {
                    Pos = ((Pos + 1) >= KeyLen) ? 1 : (Pos + 1);
                    // Subtracting the same key code and adding 255 when the result is negative
                    // undoes the encryption wrap. For example, 67 - 200 = -133 becomes 122.
                    Temp = Text_Num[iCount] - Key[Pos];
                    if (Temp < 0)
                    {
                        Temp += 255;
                    }
                    Result = Result + Strings.Chr(Temp);
                    iCount += 1;
                }
            }
            // Result is null when Text is empty or Action is neither "ENCRYPT" nor "DECRYPT".
            return Result;
        }
        /// <summary>
        /// Mã hóa base 64
        /// </summary>
        /// <param name="toEncode">tham số truyền</param>
        public string EncodeTo64(string toEncode)
        {
            byte[] toEncodeAsBytes
              = Encoding.UTF8.GetBytes(toEncode);
            // The text is converted to UTF-8 bytes first, which is why DecodeFrom64 must decode
            // those bytes as UTF-8.
            return Convert.ToBase64String(toEncodeAsBytes);
        }
        /// <summary>
        /// Giải mã  base 64
        /// </summary>
        /// <param name="encodedData">tham số truyền</param>
        public string DecodeFrom64(string encodedData)
        {
            byte[] encodedDataAsBytes
                = Convert.FromBase64String(encodedData);
            return Encoding.UTF8.GetString(encodedDataAsBytes);
        }
        /// <summary>
        /// Mã hóa HTML
        /// </summary>
        /// <param name="toEncode">tham số truyền</param>
        public string EncodeHtml(string toEncode)
        {
            // Replaces characters such as < and & with entities; DencodeHtml reverses this.
            return HttpUtility.HtmlEncode(toEncode);
        }
        /// <summary>
        /// Giải mã HTML
        /// </summary>
        /// <param name="toDencode">tham số truyền</param>
        public string DencodeHtml(string toDencode)
        {
            return HttpUtility.HtmlDecode(toDencode);
        }
    }
}
