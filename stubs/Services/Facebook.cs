// Stands in for the Facebook SDK for Unity (FB, FBResult and its delegates), with only the members
// the game's code uses. No network work: Init and Login just keep their state, and a feed post is
// reported as done.
public delegate void InitDelegate();

public delegate void FacebookDelegate(FBResult result);

public class FBResult
{
	public string Text;
	public string Error;

	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}
}

public static class FB
{
	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }

	public static void Init(InitDelegate onInitComplete)
	{
		IsInitialized = true;
		if (onInitComplete != null) onInitComplete();
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		IsLoggedIn = true;
		if (callback != null) callback(new FBResult("{}"));
	}

	public static void Feed(string toId = "", string link = "", string linkName = "", string linkCaption = "", string linkDescription = "", string picture = "", FacebookDelegate callback = null)
	{
		if (callback != null) callback(new FBResult("{\"id\":\"post\"}"));
	}
}
