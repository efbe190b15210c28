/*
 * Values a task manager reports upward, None or Exit, and the fade state it can be in: none,
 * fading in or fading out.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace TormeBex
{
	/// <summary>
	/// Game内のTaskManagerからの戻り値
	/// </summary>
	public enum TaskManagerReturnVal
	{
		None,
		Exit,
	}

	public enum TaskManagerStatus
	{
		None,
		FadeIn,
		FadeOut,
	}
}
