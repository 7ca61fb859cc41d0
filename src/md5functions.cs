using System.Security.Cryptography;
using System.Text;

/// <summary>
/// MD5 of a string, as the server side computes it: the UTF-8 bytes, in lowercase hexadecimal.
/// </summary>
public class md5functions
{
    public static string Md5Sum(string text)
    {
        byte[] hashBytes = MD5.HashData(Encoding.UTF8.GetBytes(text));
        StringBuilder hashString = new StringBuilder();
        foreach (byte b in hashBytes)
        {
            hashString.Append(b.ToString("x2"));
        }
        return hashString.ToString();
    }
}
