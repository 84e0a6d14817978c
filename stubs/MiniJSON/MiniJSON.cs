// Stand-in for MiniJSON (the public-domain Json class, shipped both as MiniJSON.Json and inside the
// Facebook SDK as Facebook.MiniJSON.Json). src only imports the two
// namespaces and calls none of the class's members.

namespace MiniJSON
{
	public static class Json
	{
	}
}

namespace Facebook.MiniJSON
{
	/// <summary>
	/// The Facebook SDK's copy of the same class.
	/// </summary>
	public static class Json
	{
	}
}
