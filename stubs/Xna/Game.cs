// Stand-in for XNA Framework 3.1 (Microsoft.Xna.Framework): a headless game loop of fixed 1/60 s frames driven by the pad script.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Microsoft.Xna.Framework
{
	public enum PlayerIndex { One, Two, Three, Four }

	public class GameTime
	{
		public TimeSpan TotalGameTime { get; set; }
		public TimeSpan ElapsedGameTime { get; set; }
	}

	public class GameComponent
	{
		public GameComponent(Game game)
		{
		}

		public virtual void Initialize()
		{
		}
	}

	public class GameComponentCollection : List<GameComponent>
	{
	}

	public class GameServiceContainer : IServiceProvider
	{
		Dictionary<Type, object> services = new Dictionary<Type, object>();

		public void AddService(Type type, object provider)
		{
			services.Add(type, provider);
		}

		public object GetService(Type type)
		{
			object provider;
			services.TryGetValue(type, out provider);
			return provider;
		}
	}

	public class GraphicsDeviceManager : IGraphicsDeviceService
	{
		public GraphicsDeviceManager(Game game)
		{
			game.Services.AddService(typeof(IGraphicsDeviceService), this);
		}

		public bool SynchronizeWithVerticalRetrace { get; set; }
		public ShaderProfile MinimumVertexShaderProfile { get; set; }
		public ShaderProfile MinimumPixelShaderProfile { get; set; }
		public int PreferredBackBufferWidth { get; set; }
		public int PreferredBackBufferHeight { get; set; }
		public GraphicsDevice GraphicsDevice { get; private set; }

		public event EventHandler<PreparingDeviceSettingsEventArgs> PreparingDeviceSettings;

		internal void CreateDevice()
		{
			GraphicsDeviceInformation information = new GraphicsDeviceInformation();
			information.Adapter = GraphicsAdapter.DefaultAdapter;
			information.PresentationParameters = new PresentationParameters();
			if (PreparingDeviceSettings != null)
				PreparingDeviceSettings(this, new PreparingDeviceSettingsEventArgs(information));
			// Changes a handler makes to the device settings are ignored, and the device is made
			// the same either way, while XNA creates the device from the settings the handler
			// leaves.
			GraphicsDevice = new GraphicsDevice();
		}
	}

	public class Game : IDisposable
	{
		bool exitRequested;

		public Game()
		{
			Components = new GameComponentCollection();
			Services = new GameServiceContainer();
			Content = new ContentManager(Services);
		}

		public GameComponentCollection Components { get; private set; }
		public GameServiceContainer Services { get; private set; }
		public ContentManager Content { get; private set; }
		/// <summary>
		/// Run ignores this and steps every frame by the same 166667 ticks, while in XNA, false
		/// makes each update follow the real elapsed time.
		/// </summary>
		public bool IsFixedTimeStep { get; set; }

		public GraphicsDevice GraphicsDevice
		{
			get { return ((IGraphicsDeviceService)Services.GetService(typeof(IGraphicsDeviceService))).GraphicsDevice; }
		}

		// Frames last until the pad script runs out (the window closing) or Exit is called.
		public void Run()
		{
			exitRequested = false;
			((GraphicsDeviceManager)Services.GetService(typeof(IGraphicsDeviceService))).CreateDevice();
			Initialize();
			GameTime gameTime = new GameTime();
			gameTime.ElapsedGameTime = TimeSpan.FromTicks(166667);
			int frame = 0;
			bool screen;
			while (!exitRequested && GamePad.NextFrame(out screen))
			{
				frame++;
				GraphicsDevice.Recording = screen;
				gameTime.TotalGameTime += gameTime.ElapsedGameTime;
				Update(gameTime);
				if (exitRequested)
					break;
				Draw(gameTime);
				if (screen)
				{
					Console.WriteLine("screen " + frame);
					foreach (string line in GraphicsDevice.Recorded)
						Console.WriteLine(line);
				}
				GraphicsDevice.Recorded.Clear();
			}
			OnExiting(this, EventArgs.Empty);
			UnloadContent();
		}

		public void Exit()
		{
			exitRequested = true;
		}

		/// <summary>
		/// Does nothing, unlike XNA, which disposes the game's components and graphics when the
		/// game is disposed.
		/// </summary>
		public void Dispose()
		{
		}

		protected virtual void Initialize()
		{
			foreach (GameComponent component in Components)
				component.Initialize();
			LoadContent();
		}

		protected virtual void LoadContent()
		{
		}

		protected virtual void UnloadContent()
		{
		}

		protected virtual void Update(GameTime gameTime)
		{
		}

		protected virtual void Draw(GameTime gameTime)
		{
		}

		protected virtual void OnExiting(object sender, EventArgs args)
		{
		}
	}
}
