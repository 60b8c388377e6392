// Stands in for the social publishing library (SocialPublisher), with only the members the game's
// code uses. No network work: a login is kept per network (the index of EnumSocial), and every
// message is reported as posted.
using System.Collections.Generic;
using UnityEngine;

public static class SocialPublisher
{
	static List<int> loggedInSocials = new List<int>();

	/// <summary>
	/// True when the network is already logged in, so a message can be sent without a login.
	/// </summary>
	public static bool TestOnVoid(int social)
	{
		return loggedInSocials.Contains(social);
	}

	public static void SendMessage(int social, string message)
	{
		Debug.Log("posted to social " + social + ": " + message);
	}

	public static void LoginWhithSendMessage(int social, string message, string login, string password)
	{
		if (!loggedInSocials.Contains(social))
			loggedInSocials.Add(social);
		SendMessage(social, message);
	}
}
