// Stand-in for UnityScript.Lang (not its code): the one builtin that the game's scripts call.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value);
	}
}
