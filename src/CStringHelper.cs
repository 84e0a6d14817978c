/*
 * Round-trips a string through UTF-8 bytes and returns the decoded result.
 */
using System.Text;

public class CStringHelper
{
	public static string GetUTFString(string str)
	{
        Encoding u8 = Encoding.UTF8;

        byte[] b = u8.GetBytes(str);

        return u8.GetString(b);
	}
}
