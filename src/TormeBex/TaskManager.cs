/*
 * Runs one task at a time and moves between tasks through a frame-counted fade. The status goes
 * from FadeIn to None, then to FadeOut once the current task returns ExitTask. When the fade-out
 * count reaches fadeFrame, the old task is ended, the task given to SetNextTask is started and
 * becomes current, and a new fade-in begins. A task that returns ExitApp, or having no current
 * task, makes Update report Exit. GetFadeParam turns the counter into a 0-to-1 overlay strength
 * that tasks use when drawing.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace TormeBex
{
		/// <summary>
		/// タスクマネージャクラス
		/// </summary>
		public class TaskManager
		{
				/// <summary>
				/// 現在のタスク
				/// </summary>
				private TaskBase taskCurrent;

				/// <summary>
				/// 次のタスク
				/// </summary>
				private TaskBase taskNext;

				/// <summary>
				/// 状態
				/// </summary>
				private TaskManagerStatus status;

				/// <summary>
				/// フェードフレーム数
				/// </summary>
				private int fadeFrame;

				/// <summary>
				/// フェードフレームカウント
				/// </summary>
				private int fadeFrameCnt;

				/// <summary>
				/// コンストラクタ
				/// </summary>
				public TaskManager(GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore, TaskBase taskBoot, int fadeFrame)
				{
						taskCurrent = taskBoot;
						// Begins in FadeIn with the counter at 0, so the boot task fades in over
						// fadeFrame frames.
						status = TaskManagerStatus.FadeIn;
						this.fadeFrame = fadeFrame;
						if (taskBoot != null) {
								taskBoot.Start(graphics, content, soundBank, gameCore);
						}
				}

				/// <summary>
				/// 更新処理
				/// </summary>
				/// <remarks>
				/// TaskManagerReturnVal.Noneなら継続、TaskManagerReturnVal.Exitなら終了。
				/// </remarks>
				public TaskManagerReturnVal Update(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
				{
						TaskReturnVal returnVal = (taskCurrent == null) ? TaskReturnVal.ExitApp : taskCurrent.Update(gameTime, graphics, content, soundBank, gameCore);
						if (returnVal == TaskReturnVal.ExitTask) {
								if (status == TaskManagerStatus.FadeIn) {
										// Mirrors the counter so the fade-out starts at the
										// darkness the fade-in had reached. With fadeFrame 30 and
										// count 10 the overlay is 1 - 10/30, about 0.67, and count
										// 20 in FadeOut gives the same 20/30. A count past
										// fadeFrame cannot be mirrored and restarts at 0.
										if (fadeFrameCnt > fadeFrame) {
												fadeFrameCnt = 0;						// ※プログレスバー対応
										} else {
												fadeFrameCnt = fadeFrame - fadeFrameCnt;						// ※プログレスバー対応
										}
								} else {
										// Outside a fade-in, whether steady or already fading out,
										// the fade-out starts again from fully transparent.
										fadeFrameCnt = 0;
								}
								status = TaskManagerStatus.FadeOut;
						}
						if (status == TaskManagerStatus.FadeIn) {
								if (fadeFrameCnt == fadeFrame) {
										fadeFrameCnt = 0;
										status = TaskManagerStatus.None;
								} else {
										fadeFrameCnt++;
								}
						} else if (status == TaskManagerStatus.FadeOut) {
								if (fadeFrameCnt == fadeFrame) {
										taskCurrent.End(graphics, content, soundBank, gameCore);
										if (taskNext != null) {
												taskNext.Start(graphics, content, soundBank, gameCore);
										}
										// If no next task was set, current becomes null and the
										// following Update returns Exit.
										taskCurrent = taskNext;
										taskNext = null;
										status = TaskManagerStatus.FadeIn;
										fadeFrameCnt = 0;
								} else {
										fadeFrameCnt++;
								}
						}
						if (returnVal == TaskReturnVal.ExitApp) {
								return TaskManagerReturnVal.Exit;
						} else {
								return TaskManagerReturnVal.None;
						}
				}

				/// <summary>
				/// 描画処理
				/// </summary>
				public void Draw(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
				{
						if (taskCurrent != null) {
								taskCurrent.Draw(gameTime, graphics, content, soundBank, gameCore);
						}
				}

				/// 終了通知
				public void OnExiting()
				{
						if (taskCurrent != null) {
								taskCurrent.OnExiting();
						}
				}

				/// <summary>
				/// タスクマネージャの状態を取得します。
				/// </summary>
				public TaskManagerStatus GetStatus()
				{
						return status;
				}

				/// <summary>
				/// 疑似フェードパラメータ取得
				/// </summary>
				public float GetFadeParam()
				{
					if (status == TaskManagerStatus.None) {
						return 0;
					}
					if (fadeFrame == 0) {
						return 0;
					}

					float param = 0;
					if (status == TaskManagerStatus.FadeIn) {
						// The fade-in goes from 1 (fully covered) at count 0 down to 0 at count
						// fadeFrame; the fade-out climbs the other way.
						param = 1.0f - ((float)fadeFrameCnt / (float)fadeFrame);
					} else  {
						param = (float)fadeFrameCnt / (float)fadeFrame;
					}
					return param;
				}

				/// <summary>
				/// 次のタスクを設定します
				/// </summary>
				/// <param name="taskNext">Task next.</param>
				public void SetNextTask(TaskBase taskNext)
				{
						this.taskNext = taskNext;
				}

				/// <summary>
				/// フェードフレーム数を設定します。
				/// </summary>
				/// <param name="fadeFrame">Fade frame.</param>
				public void SetFadeFrame(int fadeFrame)
				{
						this.fadeFrame = fadeFrame;
				}
		}
}
