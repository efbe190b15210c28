// Stand-in for XNA Framework 3.1 (Microsoft.Xna.Framework.GamerServices, Live services): one signed-in profile, trial mode unless a test says otherwise.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.GamerServices
{
	public static class Guide
	{
		public static bool SimulateTrialMode { get; set; } = true;
		public static bool IsTrialMode { get { return SimulateTrialMode; } }
		public static bool IsVisible { get { return false; } }

		// Prints the request; the marketplace never opens, so nothing is bought.
		public static void ShowMarketplace(PlayerIndex player)
		{
			Console.WriteLine("marketplace " + player);
		}
	}

	public static class Gamer
	{
		public static ReadOnlyCollection<SignedInGamer> SignedInGamers { get; }
			= new ReadOnlyCollection<SignedInGamer>(new SignedInGamer[] { new SignedInGamer(PlayerIndex.One) });
	}

	public class SignedInGamer
	{
		internal SignedInGamer(PlayerIndex playerIndex)
		{
			PlayerIndex = playerIndex;
		}

		public PlayerIndex PlayerIndex { get; private set; }
	}

	public class GamerServicesComponent : GameComponent
	{
		public GamerServicesComponent(Game game)
			: base(game)
		{
		}
	}
}
