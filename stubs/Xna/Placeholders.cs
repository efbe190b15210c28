// Stand-in for XNA Framework 3.1 (Microsoft.Xna.Framework.Storage and .Media): the game only has `using` lines for these namespaces, so each holds one empty type to exist.

namespace Microsoft.Xna.Framework.Storage
{
	// Placeholder: makes the namespace exist; the game uses nothing from it.
	public class StorageDevice
	{
	}
}

namespace Microsoft.Xna.Framework.Media
{
	// Placeholder: makes the namespace exist; the game uses nothing from it.
	public static class MediaPlayer
	{
	}
}
