public enum Version { FREE, FULL2, Christmas }

public enum AndroidVersion { none, GooglePlay, Amazon, IOS, ANDROID }

public enum OtherVersion { NORMAL, ExitButtonVersion }

/// <summary>
/// The build's flavour: which version, store and platform variant the scripts branch on.
/// </summary>
public static class GamePlay {

	public static Version version = Version.FREE;
	public static AndroidVersion androidversion = AndroidVersion.GooglePlay;
	public static OtherVersion otherversion = OtherVersion.NORMAL;
	public static bool isConsole = false;
}
