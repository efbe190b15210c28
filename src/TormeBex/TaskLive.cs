/*
 * Runs the live dance scene, owning input, audio, the camera, the hall, three dancers, the
 * sequencer and pools of effect objects. Start sets up input, audio, dancers and the pools. The
 * first Update afterwards initializes the scene objects and returns at once. Later Updates read
 * input, move the camera, rebuild the view and projection matrices, and update the scene,
 * sequencer, effects and audio in that order. When the sequencer reports true, the task hands over
 * to the setting task once. Draw paints the hall, all shadows before all dancers, the sequencer
 * output, the effects and a fade overlay.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using TormeBex;

namespace TormeBex
{
    public class TaskLive : TaskBase
    {
        private bool isExit;
        private bool isFirst;

        public InputManager inputManager = new InputManager();
        public AudioManager audioManager = new AudioManager();
        public Matrix matrixView;
        public Matrix matrixViewInverse;
        public Matrix matrixProjection;
        public int musicId;
        public bool autoCamera = true;
        public bool autoDance = false;
        public bool dispRhythm = true;
        public bool dispMusicInfo = true;
        public bool dispLyric = true;
        public Camera camera = new Camera();
        public Hall hall = new Hall();
        public Dancer[] dancer = new Dancer[3];
        public Sequencer sequencer = new Sequencer();
        public LiveObjectCache liveObjectCacheEffect_ID0000;
        public LiveObjectCache liveObjectCacheEffect_ID0001;
        public List<LiveObjectBase> listEffect;
        /// <summary>
        /// Material set index per dancer, passed to each Dancer's Initialize on the first Update;
        /// the constructor sets all three to 0.
        /// </summary>
        public int[] materialSetNo = new int[3];

        public TaskLive()
        {
            materialSetNo[0] = 0;
            materialSetNo[1] = 0;
            materialSetNo[2] = 0;
        }

        /// <summary>
        /// 初期化処理
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="content"></param>
        /// <param name="soundBank"></param>
        /// <param name="gameCore"></param>
        public void Start(GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
        {
            isExit = false;
            // Makes the next Update do the scene setup, so every Start is followed by one setup
            // frame.
            isFirst = true;

            // 入力管理初期化
            inputManager.Initialize(gameCore.currentPlayerIndex);

            // 音声管理初期化
            audioManager.Initialize();

            // 初期化
            dancer[0] = new Dancer();
            dancer[1] = new Dancer();
            dancer[2] = new Dancer();

            // 描画管理キャッシュ初期化
            this.liveObjectCacheEffect_ID0000 = new LiveObjectCache();
            this.liveObjectCacheEffect_ID0001 = new LiveObjectCache();
            this.listEffect = new List<LiveObjectBase>();
            int i;
            // Prefills each pool with 512 effect objects; LiveObjectEffect_ID0001.Move puts
            // finished ones back into its pool.
            for (i = 0; i < 512; i++)
            {
                this.liveObjectCacheEffect_ID0000.Cache(new LiveObjectEffect_ID0000());
                this.liveObjectCacheEffect_ID0001.Cache(new LiveObjectEffect_ID0001());
            }
        }

        /// <summary>
        /// 終了処理
        /// </summary>
        /// <param name="graphics"></param>
        /// <param name="content"></param>
        /// <param name="soundBank"></param>
        /// <param name="gameCore"></param>
        public void End(GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
        {
            audioManager.Stop(soundBank);
            this.liveObjectCacheEffect_ID0000 = null;
            this.liveObjectCacheEffect_ID0001 = null;
            this.listEffect = null;
            // The pools and list are set to null before GC.Collect, so this task no longer holds
            // the 1024 pooled objects when the collection runs.
            GC.Collect();
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="graphics"></param>
        /// <param name="content"></param>
        /// <param name="soundBank"></param>
        /// <param name="gameCore"></param>
        /// <returns></returns>
        public TaskReturnVal Update(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
        {
            if (isFirst)
            {
                // 初期化
                camera.Initialize(graphics, content, soundBank, gameCore);
                hall.Initialize(graphics, content, soundBank, gameCore);
                dancer[0].Initialize(graphics, content, soundBank, gameCore, new Vector3(000.0f, 0.0f, -100.0f), materialSetNo[0]);
                dancer[1].Initialize(graphics, content, soundBank, gameCore, new Vector3(-150.0f, 0.0f, -200.0f), materialSetNo[1]);
                dancer[2].Initialize(graphics, content, soundBank, gameCore, new Vector3(150.0f, 0.0f, -200.0f), materialSetNo[2]);
                sequencer.Initialize(gameTime, graphics, content, soundBank, gameCore);
                // Applies autoCamera after camera.Initialize, which leaves the mode untouched; the
                // mode set here holds until SetMode is called again.
                camera.SetMode(autoCamera);
                isFirst = false;
                return TaskReturnVal.None;
            }

            // 入力管理(ガイドが表示されているときは、ガイド表示前の入力状態をもとに更新されるようにする)
            if (Microsoft.Xna.Framework.GamerServices.Guide.IsVisible)
            {
                // While the guide is shown, inputManager is re-initialized every frame in place of
                // Update, and the camera reads its state from that.
                inputManager.Initialize(gameCore.currentPlayerIndex);
            }
            else
            {
                inputManager.Update();
            }

            // カメラ管理
            camera.Update(gameTime, graphics, content, soundBank, gameCore);

            // シーン管理
            CreateMatrix(graphics);
            // The camera was updated and CreateMatrix rebuilt the matrices just above, so the
            // hall, dancers and later the effects all use this frame's view.
            hall.Update(gameTime, graphics, content, soundBank, gameCore);
            dancer[0].Update(gameTime, graphics, content, soundBank, gameCore);
            dancer[1].Update(gameTime, graphics, content, soundBank, gameCore);
            dancer[2].Update(gameTime, graphics, content, soundBank, gameCore);

            // シーケンサ管理
            bool run = sequencer.Update(gameTime, graphics, content, soundBank, gameCore);
            // isExit stops a second SetNextTask if the sequencer keeps returning true. The exit
            // return also skips effects and audio for that frame.
            if (run && !isExit)
            {
                isExit = true;
                gameCore.taskManager.SetNextTask(gameCore.taskSetting);
                return TaskReturnVal.ExitTask;
            }

            // 描画管理(Effect)
            LiveObjectManager.Move(gameCore, this.listEffect);

            // 音声管理
            audioManager.RequestExecute(soundBank);

            return TaskReturnVal.None;
        }

        /// <summary>
        /// 描画処理
        /// </summary>
        /// <param name="gameTime"></param>
        /// <param name="graphics"></param>
        /// <param name="content"></param>
        /// <param name="soundBank"></param>
        /// <param name="gameCore"></param>
        public void Draw(GameTime gameTime, GraphicsDeviceManager graphics, ContentManager content, SoundBank soundBank, GameCore gameCore)
        {
            // シーン管理
            camera.Draw(gameTime, graphics, content, soundBank, gameCore);
            hall.Draw(gameTime, graphics, content, soundBank, gameCore);
            for (int i = 0; i < dancer.Length; i++)
            {
                // All shadows go down before any dancer, so no shadow is painted over a dancer
                // drawn earlier.
                dancer[i].DrawShadow(gameTime, graphics, content, soundBank, gameCore);
            }
            for (int i = 0; i < dancer.Length; i++)
            {
                dancer[i].Draw(gameTime, graphics, content, soundBank, gameCore);
            }

            // シーケンサ管理
            sequencer.Draw(gameTime, graphics, content, soundBank, gameCore);

            // 描画管理(Effect)
            LiveObjectManager.Draw(graphics, content, gameCore, this.listEffect);

            // アプリケーションフェード描画
            if (gameCore.taskManager.GetStatus() != TaskManagerStatus.None)
            {
                // The fade parameter becomes a byte alpha for a black color, e.g. 0.5 times 255 is
                // 127.5, truncated to 127.
                byte alpha = (byte)(gameCore.taskManager.GetFadeParam() * 255);
                gameCore.drawManager.DrawFade(graphics, content, gameCore.effectColor, new Color(0, 0, 0, alpha));
            }
        }

        /// <summary>
        /// 終了通知処理
        /// </summary>
        public void OnExiting()
        {
        }

        /// <summary>
        /// マトリクスの作成
        /// </summary>
        /// <param name="graphics"></param>
        private void CreateMatrix(GraphicsDeviceManager graphics)
        {
            // View 行列生成
            this.matrixView = camera.CreateMatrix();

            // LookAt 行列の逆行列の作成(ビルボード用)
            matrixViewInverse = Matrix.Invert(this.matrixView);
            // Zeroing the translation row leaves only the camera's rotation, so billboards can
            // face the camera without being shifted by its position.
            matrixViewInverse.M41 = matrixViewInverse.M42 = matrixViewInverse.M43 = 0.0f; // 移動成分を削除
            // With M44 at 1 the result stays a plain rotation. The projection below uses a 45
            // degree field of view, a fixed 1280/720 aspect of about 1.78, and depth from 1 to
            // 10000.
            matrixViewInverse.M44 = 1.0f;

            // Projection 行列生成
            this.matrixProjection =
             Matrix.CreatePerspectiveFieldOfView(
              MathHelper.ToRadians(45.0f),
              1280.0f / 720.0f,
              1.0f, 10000.0f);
        }
    }
}
