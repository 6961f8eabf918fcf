using System.Security.Cryptography;
using System.Text;

/// <summary>
/// Check value sent with a leaderboard score.
/// </summary>
public class Md5Functions {

	/// <summary>
	/// MD5 of the UTF-8 bytes of the text as 32 lower-case hex digits, the form a server's md5()
	/// gives, e.g. "" gives "d41d8cd98f00b204e9800998ecf8427e".
	/// </summary>
	public static string ComputeHash(string text) {
		byte[] hash;
		using (MD5 md5 = MD5.Create()) {
			hash = md5.ComputeHash(Encoding.UTF8.GetBytes(text));
		}
		StringBuilder hex = new StringBuilder();
		foreach (byte b in hash) {
			hex.Append(b.ToString("x2"));
		}
		return hex.ToString();
	}
}
