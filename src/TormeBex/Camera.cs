/*
 * Keeps four camera setups around one shared look-at point and picks which one produces the view
 * matrix. Initialize must run before Update or CreateMatrix. In auto mode Update steps to the next
 * setup every 300 calls. Otherwise the pad chooses a setup and the left stick moves its angle and
 * height, which stay stored in that setup.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace TormeBex
{
	/// <summary>
	/// カメラ担当クラス
	/// </summary>
	public class Camera
	{
		// オートカメラの切り替え間隔（フレーム）
		private const int autoFrameMax = 300;

		//インスタンス
		private CameraParameter[] cameraParameter = new CameraParameter[4];	// 十字キー上・下・左・右のカメラ
		private int cameraNo = 0;
		private bool autoMode = true;
		/// <summary>
		/// Counts Update calls in auto mode; SetMode does not reset it, so switching modes resumes
		/// the count where it stopped.
		/// </summary>
		private int autoFrame = 0;

		//初期化
		public void Initialize (GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
		{
			cameraParameter[0] = CreateParameter(500.0f, 0.0f, 100.0f, -45.0f, 45.0f, 0.0f, 300.0f);		// 正面
			cameraParameter[1] = CreateParameter(900.0f, 0.0f, 300.0f, -60.0f, 60.0f, 100.0f, 600.0f);		// 遠景
			cameraParameter[2] = CreateParameter(450.0f, -60.0f, 60.0f, -90.0f, -30.0f, 0.0f, 300.0f);		// 左
			cameraParameter[3] = CreateParameter(450.0f, 60.0f, 60.0f, 30.0f, 90.0f, 0.0f, 300.0f);		// 右
			cameraNo = 0;
			autoFrame = 0;
		}

		//モード設定（true：オートカメラ）
		public void SetMode (bool autoMode)
		{
			this.autoMode = autoMode;
		}

		//更新処理
		public void Update (GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
		{
			//オートカメラは一定時間ごとに次のカメラへ
			if (autoMode) {
				autoFrame++;
				if (autoFrame >= autoFrameMax) {
					autoFrame = 0;
					// After 300 Update calls the view advances and wraps, e.g. from 3: 3 + 1 = 4
					// and 4 % 4 = 0.
					cameraNo = (cameraNo + 1) % cameraParameter.Length;
				}
				// Auto mode returns here, so the pad can neither pick a view nor move it while the
				// timer runs.
				return;
			}

			//十字キーでカメラ切り替え
			int stateDown = gameCore.taskLive.inputManager.GetStateDown();
			// Checks run in this order, so if several directions are set in the mask, Up wins over
			// Down, Down over Left and Left over Right.
			if ((stateDown & (int)InputButton.Up) != 0) {
				cameraNo = 0;
			} else if ((stateDown & (int)InputButton.Down) != 0) {
				cameraNo = 1;
			} else if ((stateDown & (int)InputButton.Left) != 0) {
				cameraNo = 2;
			} else if ((stateDown & (int)InputButton.Right) != 0) {
				cameraNo = 3;
			}

			//左スティックで回転・上下（範囲内）
			Vector2 leftThumb = gameCore.taskLive.inputManager.GetLeftThumb();
			// Stick X adds straight to the angle in degrees per call and Y adds four height units
			// per call, each clamped to the current view's limits, e.g. 30 to 90 degrees for the
			// right view.
			cameraParameter[cameraNo].viewTheta = MathHelper.Clamp(cameraParameter[cameraNo].viewTheta + leftThumb.X, cameraParameter[cameraNo].thetaRangeMin, cameraParameter[cameraNo].thetaRangeMax);
			cameraParameter[cameraNo].viewHeight = MathHelper.Clamp(cameraParameter[cameraNo].viewHeight + leftThumb.Y * 4.0f, cameraParameter[cameraNo].heightRangeMin, cameraParameter[cameraNo].heightRangeMax);
		}

		//描画処理（カメラは描画しない）
		public void Draw (GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
		{
		}

		/// <summary>
		/// View行列を作成
		/// </summary>
		public Matrix CreateMatrix ()
		{
			CameraParameter parameter = cameraParameter[cameraNo];
			float theta = MathHelper.ToRadians(parameter.viewTheta);
			// The eye orbits the look-at point at the view distance in the XZ plane, raised by the
			// height; view 0 with angle 0, distance 500 and height 100 gives the eye (0, 180, 350)
			// looking at (0, 80, -150).
			Vector3 eye = parameter.lookatPosition + new Vector3((float)Math.Sin(theta) * parameter.viewDistance, parameter.viewHeight, (float)Math.Cos(theta) * parameter.viewDistance);
			return Matrix.CreateLookAt(eye, parameter.lookatPosition, Vector3.Up);
		}

		//カメラパラメータ作成（注視点はステージ中央）
		private static CameraParameter CreateParameter (float distance, float theta, float height, float thetaMin, float thetaMax, float heightMin, float heightMax)
		{
			CameraParameter parameter = new CameraParameter();
			parameter.lookatPosition = new Vector3(0.0f, 80.0f, -150.0f);
			parameter.viewDistance = distance;
			parameter.viewTheta = theta;
			parameter.viewHeight = height;
			parameter.thetaRangeMin = thetaMin;
			parameter.thetaRangeMax = thetaMax;
			parameter.heightRangeMin = heightMin;
			parameter.heightRangeMax = heightMax;
			return parameter;
		}
	}
}
