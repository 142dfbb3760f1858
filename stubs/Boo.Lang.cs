// Stand-in for the Boo and UnityScript runtime libraries that the compiled scripts name; the
// registry serves neither. Only Boo's string + value is called.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>Boo's + of a string and a value: the string followed by the value's text.</summary>
		public static string op_Addition(string lhs, object rhs) => lhs + rhs;
	}
}

namespace UnityScript.Lang { }
