/*
 * Keeps one dancer's position and costume, turns the position into a translation-only world matrix
 * in Update, and draws the shared skinned model and a shadow with it. Initialize must come first,
 * because it fetches the material set. Until the first Update the world matrix stays identity, so
 * the model sits at the origin. Bone matrices come from the single player gameCore.animationFunny,
 * so every dancer shows the same pose and differs only in place and costume.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace TormeBex
{
	/// <summary>
	/// ダンサー担当クラス
	/// </summary>
	public class Dancer
	{
		//インスタンス
		public Vector3 position;
		/// <summary>
		/// Material set from the costume library entry at the index passed to Initialize.
		/// </summary>
		private MaterialSet[] materialSet;	// コスチューム
		private Matrix matrixWorld = Matrix.Identity;

		//初期化
		public void Initialize (GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore, Vector3 position, int materialSetNo)
		{
			this.position = position;
			this.materialSet = ((CostumeData)gameCore.costumeLibrary.costumeList[materialSetNo]).materialSet;
		}

		//更新処理
		public void Update (GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
		{
			matrixWorld = Matrix.CreateTranslation(position);
		}

		public void Draw (GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
		{
			Effect effect = gameCore.effectFunny;
			effect.Parameters["matWorld"].SetValue(matrixWorld);
			effect.Parameters["matView"].SetValue(gameCore.taskLive.matrixView);
			effect.Parameters["matProjection"].SetValue(gameCore.taskLive.matrixProjection);
			effect.Parameters["matBones"].SetValue(gameCore.animationFunny.GetSkinTransforms());
			effect.CurrentTechnique = effect.Techniques["Funny"];

			gameCore.drawManager.DrawModel (graphics, content, gameCore.modelFunny, materialSet);
		}

		//影の描画（足元）
		public void DrawShadow (GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
		{
			Effect effect = gameCore.effectShadowMap;
			effect.Parameters["matWorld"].SetValue(matrixWorld);
			effect.Parameters["matView"].SetValue(gameCore.taskLive.matrixView);
			effect.Parameters["matProjection"].SetValue(gameCore.taskLive.matrixProjection);
			effect.Parameters["tex0_Tex"].SetValue(gameCore.textureShadow);
			effect.CurrentTechnique = effect.Techniques["ShadowMap"];

			// Unlike Draw, this passes the configured effect itself, with the shadow texture set,
			// to DrawModel.
			gameCore.drawManager.DrawModel (graphics, content, effect, gameCore.modelShadow);
		}
	}
}
