// Stand-in for XNA Framework 3.1 (Microsoft.Xna.Framework.Audio, XACT): reads no file, plays nothing; prints each cue's play and stop.
using System;

namespace Microsoft.Xna.Framework.Audio
{
	public enum AudioStopOptions { AsAuthored, Immediate }

	public class AudioEngine : IDisposable
	{
		public AudioEngine(string settingsFile)
		{
		}

		public bool IsDisposed { get; private set; }

		public void Update()
		{
		}

		public void Dispose()
		{
			IsDisposed = true;
		}
	}

	public class WaveBank : IDisposable
	{
		public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename)
		{
		}

		public WaveBank(AudioEngine audioEngine, string streamingWaveBankFilename, int offset, short packetsize)
		{
		}

		public bool IsDisposed { get; private set; }

		public void Dispose()
		{
			IsDisposed = true;
		}
	}

	public class SoundBank : IDisposable
	{
		public SoundBank(AudioEngine audioEngine, string filename)
		{
		}

		public bool IsDisposed { get; private set; }

		public Cue GetCue(string name)
		{
			// Any name gives a cue here, while XNA throws when the sound bank has no cue of that
			// name.
			return new Cue(name);
		}

		public void Dispose()
		{
			IsDisposed = true;
		}
	}

	public class Cue
	{
		internal Cue(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }

		public void Play()
		{
			Console.WriteLine("cue play " + Name);
		}

		public void Stop(AudioStopOptions options)
		{
			Console.WriteLine("cue stop " + Name);
		}
	}
}
