/*
 * Contract each task implements: Start and End set up and tear down a task, Update runs per frame
 * and reports through TaskReturnVal whether to carry on, end the task or end the app, Draw
 * renders, and OnExiting handles shutdown.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;

namespace TormeBex
{
	/// <summary>
	/// 全てのタスククラスが実装するインターフェース
	/// </summary>
	public interface TaskBase
	{
		void Start (GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore);
		void End (GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore);

		TaskReturnVal Update (GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore);
		void Draw (GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore);

		void OnExiting();
	}

	/// <summary>
	/// TaskBaseによる各Taskからの戻り値
	/// </summary>
	public enum TaskReturnVal
	{
		None,
		/// <summary>
		/// ExitApp asks for the whole application to close.
		/// </summary>
		ExitApp,
		/// <summary>
		/// ExitTask asks only for the current task to end.
		/// </summary>
		ExitTask,
	}
}
