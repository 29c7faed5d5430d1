// Stand-in for the Facebook SDK (a sign-in and sharing service, not rebuilt): no network; Login signs
// in this machine's user and Feed prints the post it would make.
using System;

public delegate void InitDelegate();
public delegate void HideUnityDelegate(bool isGameShown);
public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Text;
}

public static class FB
{
	public static bool IsLoggedIn { get; private set; }
	public static string UserId { get; private set; }

	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity) { onInitComplete(); }

	public static void Login(string scope, FacebookDelegate callback)
	{
		IsLoggedIn = true;
		UserId = Environment.UserName;
		callback(new FBResult { Text = "logged in as " + UserId + " (" + scope + ")" });
	}

	public static void Feed(string link = "", string linkName = "", string linkCaption = "", string picture = "")
	{
		Console.WriteLine("share: " + linkCaption + " | " + linkName + " | " + link + " | " + picture);
	}
}

public static class FbDebug
{
	public static void Log(string message) { Console.WriteLine(message); }
}
