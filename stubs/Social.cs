// Stand-in for the Android Facebook and Twitter plug-ins. Sign-in services are not rebuilt: each
// init only notes that it was called, and nothing reaches a network.
public static class FacebookAndroid
{
	public static bool initialized;
	public static void init(bool printDebugOutput) => initialized = true;
}

public static class TwitterAndroid
{
	public static bool initialized;
	public static void init(string consumerKey, string consumerSecret) => initialized = true;
}
