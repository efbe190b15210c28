/*
 * Draws the hall model; Initialize and Update do nothing. Draw loads the world, view and
 * projection matrices into three effects held by gameCore and picks a technique on each, then
 * passes the hall model and its materials to the draw manager.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace TormeBex
{
	/// <summary>
	/// ホール担当クラス
	/// </summary>
	public class Hall
	{
		//初期化
		public void Initialize (GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
		{
		}

		//更新処理
		public void Update (GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
		{
		}

		public void Draw (GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
		{
			// World is identity, so the hall is drawn at its own model coordinates; view and
			// projection come from taskLive, so its matrices must be current before Draw runs.
			Effect effect = gameCore.effectTextureMap;
			effect.Parameters["matWorld"].SetValue(Matrix.Identity);
			effect.Parameters["matView"].SetValue(gameCore.taskLive.matrixView);
			effect.Parameters["matProjection"].SetValue(gameCore.taskLive.matrixProjection);
			effect.CurrentTechnique = effect.Techniques["TextureMap"];

			// The local named effectBlinn holds effectPhong and selects its Phong technique.
			Effect effectBlinn = gameCore.effectPhong;
			effectBlinn.Parameters["matWorld"].SetValue(Matrix.Identity);
			effectBlinn.Parameters["matView"].SetValue(gameCore.taskLive.matrixView);
			effectBlinn.Parameters["matProjection"].SetValue(gameCore.taskLive.matrixProjection);
			effectBlinn.CurrentTechnique = effectBlinn.Techniques["Phong"];

			Effect effectDomeMap = gameCore.effectDomeMap;
			effectDomeMap.Parameters["matWorld"].SetValue(Matrix.Identity);
			effectDomeMap.Parameters["matView"].SetValue(gameCore.taskLive.matrixView);
			effectDomeMap.Parameters["matProjection"].SetValue(gameCore.taskLive.matrixProjection);
			effectDomeMap.CurrentTechnique = effectDomeMap.Techniques["domeMap"];

			// All effect state is set before this call; the effects themselves are not passed as
			// arguments.
			gameCore.drawManager.DrawModel (graphics, content, gameCore.modelHall,gameCore.materialHall);
		}
	}
}
