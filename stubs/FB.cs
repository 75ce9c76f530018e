// Stand-in for the Facebook SDK's FB class (a sign-in service: plain stand-in, not rebuilt). Everything comes from an
// account file that the host hands in: one "id first_name" a line, the player first, then the friends.
// With no file, login fails.
using System.IO;
using System.Linq;
using UnityEngine;

public class FBResult
{
	public string Error;
	public string[][] Users;
	public Sprite Texture;
}

public static class FB
{
	public static string AccountFile;
	static string[][] accounts;

	public static bool IsLoggedIn { get; private set; }

	public static void Login(string scope, System.Action<FBResult> callback)
	{
		IsLoggedIn = AccountFile != null && File.Exists(AccountFile);
		if (IsLoggedIn)
			accounts = File.ReadAllLines(AccountFile).Where(l => l.Trim() != "").Select(l => l.Trim().Split(' ')).ToArray();
		callback(new FBResult { Error = IsLoggedIn ? null : "login failed" });
	}

	// "/me": the player; "/me/friends": the friends; "/ID/picture": a blank picture.
	public static void API(string query, System.Action<FBResult> callback)
	{
		FBResult result = new FBResult();
		if (!IsLoggedIn) result.Error = "not logged in";
		else if (query == "/me") result.Users = accounts.Take(1).ToArray();
		else if (query == "/me/friends") result.Users = accounts.Skip(1).ToArray();
		else if (query.EndsWith("/picture")) result.Texture = new Sprite { name = "picture" };
		callback(result);
	}

	// The host logs out, as a new app run would be.
	public static void Reset() { IsLoggedIn = false; }
}
