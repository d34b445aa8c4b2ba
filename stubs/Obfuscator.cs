// Stand-in for the store add-on's Obfuscator (UnityEngine.Purchasing.Security), not its code. The
// tangle files hide the store's keys, and nothing here decodes them.
namespace UnityEngine.Purchasing.Security
{
	public static class Obfuscator
	{
		public static byte[] DeObfuscate(byte[] data, int[] order, int key)
		{
			throw new System.NotSupportedException("The store's keys stay hidden: this stand-in does not decode them.");
		}
	}
}
