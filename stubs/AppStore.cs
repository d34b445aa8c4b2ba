// Stand-in for the app store's in-app purchase of the full version. There is no way to buy here:
// it answers that the full version is not bought, and only the tests' own call can mark it.
public static class AppStore
{
	static bool fullVersionBought;

	public static bool IsFullVersionBought() { return fullVersionBought; }

	internal static void SetFullVersionBought(bool bought) { fullVersionBought = bought; }
}
