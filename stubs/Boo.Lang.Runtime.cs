// Stand-in for Boo's runtime, not Boo: only the member that comboBehaviour.cs, a script compiled from UnityScript, calls.
namespace Boo.Lang.Runtime
{
	public class RuntimeServices
	{
		// the string followed by the value's text
		public static string op_Addition(string lhs, object rhs){
			return lhs + rhs;
		}
	}
}
