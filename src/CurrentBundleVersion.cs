/*
 * Version of this build as major.minor.build. It is saved with the progress, sent to the update
 * server, and its build number tells whether the anti-cheat counter must be reset after an update.
 */
public static class CurrentBundleVersion
{
	public static readonly string version = "1.0.0";
}
