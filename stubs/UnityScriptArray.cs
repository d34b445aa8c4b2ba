// Stand-in for Unity's script runtime type UnityScript.Lang.Array, not its code: it hands on to
// System.Collections.ArrayList.
namespace UnityScript.Lang
{
	public class Array : System.Collections.ArrayList
	{
		public int length { get { return Count; } }

		public void Push(object value) { Add(value); }
	}
}
