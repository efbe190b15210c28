/*
 * Holds every shared game resource and hands the per-frame work to a task manager. The constructor
 * fixes the frame pacing, resolution and shader level, and hooks a callback that turns on
 * four-sample antialiasing when the adapter supports it. Initialize then opens the audio engine,
 * its two wave banks and the sound bank, and creates the task objects, the task manager and the
 * draw manager. LoadGraphicsContent fills the public model, texture, effect and lyric fields, and
 * only after that builds the material arrays and font tables that point at them. Update runs the
 * task manager, pumps the audio engine and passes Exit back to its caller; Draw and OnExiting
 * forward to the same task manager, which receives this object so tasks can reach every shared
 * field.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
// モデル・アニメーション用
using SkinnedModel; 

namespace TormeBex
{
	/// <summary>
	/// Every field is a plain public reference with no lazy loading. Each stays null until
	/// Initialize or LoadGraphicsContent(true) assigns it, so the order of those calls decides what
	/// is usable when.
	/// </summary>
	public class GameCore
	{	
		/// <summary>
		/// Kept from the constructor and passed to TaskManager and DrawManager. The preferred back
		/// buffer and shader settings made on it take effect only when the device is created or
		/// reset.
		/// </summary>
		GraphicsDeviceManager	graphics;
		/// <summary>
		/// Loader for every asset in LoadGraphicsContent. It is also handed to TaskManager at
		/// construction and on every Update and Draw call.
		/// </summary>
		ContentManager			content;
		/// <summary>
		/// Created first in Initialize, because both wave banks and the sound bank are built
		/// against it. Update calls its Update once per frame, after the tasks have run.
		/// </summary>
		AudioEngine				audioEngine;
		/// <summary>
		/// Opened with the two-argument constructor, which loads the whole bank into memory.
		/// </summary>
		WaveBank				waveBank;
		/// <summary>
		/// A second wave bank, opened in Initialize through the four-argument streaming constructor
		/// rather than loaded whole.
		/// </summary>
		WaveBank				audioBank;
		/// <summary>
		/// The only audio object passed to TaskManager, both at construction and on every Update
		/// and Draw call.
		/// </summary>
		SoundBank				soundBank;
		/// <summary>
		/// Public and never assigned in this class. It holds the default PlayerIndex value,
		/// PlayerIndex.One, until other code sets it.
		/// </summary>
		public PlayerIndex		currentPlayerIndex;
		// Taskクラスのオブジェクト
		public TaskStartup		taskStartup;
		/// <summary>
		/// Created in Initialize together with taskStartup. Unlike taskStartup, this object and the
		/// two below are not passed to TaskManager here; they are reachable only through this
		/// object's public fields.
		/// </summary>
		public TaskTitle		taskTitle;
		public TaskSetting		taskSetting;
		public TaskLive			taskLive;
		// TaskManagerクラスのオブジェクト
		public TaskManager		taskManager;
		// DrawManagerクラスのオブジェクト
		public DrawManager		drawManager;

		// 乱数用の変数
		public Random			random;
		// モデル
		public	Model			modelVolumeRendering;
		/// <summary>
		/// Shares its name with materialHall, whose seven entries are built near the end of
		/// LoadGraphicsContent.
		/// </summary>
		public	Model			modelHall;
		public	Model			modelSprite3D;
		public	Model			modelShadow;	// モデルではないけど……
		public	Model			modelScore;		// モデルではないけど！！
		/// <summary>
		/// Its Tag is read as SkinningData at the end of LoadGraphicsContent to build skinningFunny
		/// and animationFunny. The asset must therefore carry that data for animation to work.
		/// </summary>
		public	Model			modelFunny;
		/// <summary>
		/// Taken from modelFunny.Tag with an as cast, so it is null when the Tag is missing or of
		/// another type.
		/// </summary>
		public	SkinningData	skinningFunny;		// アニメーション用
		/// <summary>
		/// A single instance on this shared object, so every user of it works with one and the same
		/// player.
		/// </summary>
		public	AnimationPlayer	animationFunny;
		// マテリアルセットの配列
		public	MaterialSet[]	materialHall;		// マテリアルセットの配列
		/// <summary>
		/// Holds ten entries, like the Miku, Oz, Rin and Sizu arrays below, and every entry in
		/// these five arrays uses effectFunny. Slot 6 of all five arrays points at the same
		/// textureFunnyBase.
		/// </summary>
		public	MaterialSet[]	materialFunny;		// マテリアルセットの配列
		public	MaterialSet[]	materialMiku;		// マテリアルセットの配列
		public	MaterialSet[]	materialOz;			// マテリアルセットの配列
		public	MaterialSet[]	materialRin;		// マテリアルセットの配列
		public	MaterialSet[]	materialSizu;		// マテリアルセットの配列
		// テクスチャ
		public	Texture2D textureEnergyballR;
		public	Texture2D textureEnergyballG;
		public	Texture2D textureEnergyballB;
		public	Texture2D textureEnergyballP;
		public	Texture2D textureEnergyballY;
		public	Texture2D textureRadioactiveraysR;
		public	Texture2D textureRadioactiveraysG;
		public	Texture2D textureRadioactiveraysB;
		public	Texture2D textureRadioactiveraysP;
		public	Texture2D textureRadioactiveraysY;
		public	Texture2D textureStarR;
		public	Texture2D textureStarG;
		public	Texture2D textureStarB;
		public	Texture2D textureStarP;
		public	Texture2D textureStarY;
		public	Texture2D textureMagiccircleR;
		public	Texture2D textureMagiccircleG;
		public	Texture2D textureMagiccircleB;
		public	Texture2D textureMagiccircleP;
		public	Texture2D textureMagiccircleY;
		public	Texture2D textureMagicspellR;
		public	Texture2D textureMagicspellG;
		public	Texture2D textureMagicspellB;
		public	Texture2D textureMagicspellP;
		public	Texture2D textureMagicspellY;
		public	Texture2D textureVolumeRenderingFlameR;
		public	Texture2D textureVolumeRenderingFlameG;
		public	Texture2D textureVolumeRenderingFlameB;
		public	Texture2D textureVolumeRenderingFlameP;
		public	Texture2D textureVolumeRenderingFlameY;
		/// <summary>
		/// The only 3D texture here. It is loaded with Load&lt;Texture3D&gt;, apart from the 2D
		/// list.
		/// </summary>
		public	Texture3D textureVolumeRenderingNoise;	// ボリュームレンダリング用
		public	Texture2D textureExplosionMask;			// 爆発エフェクト用マスク
		public	Texture2D textureHallAngelegg;
		public	Texture2D textureHallDome;
		public	Texture2D textureHallLivestage;
		public	Texture2D textureHallSeat;
		public	Texture2D textureHallSky;
		public	Texture2D textureHallWing;
		public	Texture2D textureShadow;		// 影テクスチャ
		public	Texture2D textureScore;			// 採点結果テクスチャ
		public	Texture2D textureFunnyArm;
		public	Texture2D textureFunnyBase;
		public	Texture2D textureFunnyBody;
		public	Texture2D textureFunnyBodyAdd;
		public	Texture2D textureFunnyHair;
		public	Texture2D textureFunnyHairRear;
		public	Texture2D textureFunnyHead;
		public	Texture2D textureFunnyLeg;
		public	Texture2D textureFunnyTale;
		public	Texture2D textureFunnyWrist;
		public	Texture2D textureMikuArm;
		public	Texture2D textureMikuBody;
		public	Texture2D textureMikuBodyAdd;
		public	Texture2D textureMikuHair;
		public	Texture2D textureMikuHairRear;
		public	Texture2D textureMikuHead;
		public	Texture2D textureMikuLeg;
		public	Texture2D textureMikuTale;
		public	Texture2D textureMikuWrist;
		public	Texture2D textureOzArm;
		public	Texture2D textureOzBody;
		public	Texture2D textureOzBodyAdd;
		public	Texture2D textureOzHair;
		public	Texture2D textureOzHairRear;
		public	Texture2D textureOzHead;
		public	Texture2D textureOzLeg;
		public	Texture2D textureOzTale;
		public	Texture2D textureOzWrist;
		public	Texture2D textureRinArm;
		public	Texture2D textureRinBody;
		public	Texture2D textureRinBodyAdd;
		public	Texture2D textureRinHair;
		public	Texture2D textureRinHairRear;
		public	Texture2D textureRinHead;
		public	Texture2D textureRinLeg;
		public	Texture2D textureRinTale;
		public	Texture2D textureRinWrist;
		public	Texture2D textureSizuArm;
		public	Texture2D textureSizuBody;
		public	Texture2D textureSizuBodyAdd;
		public	Texture2D textureSizuHair;
		public	Texture2D textureSizuHairRear;
		public	Texture2D textureSizuHead;
		public	Texture2D textureSizuLeg;
		public	Texture2D textureSizuTale;
		public	Texture2D textureSizuWrist;
		public	Texture2D textureTitle;
		public	Texture2D textureMusicselect;
		public	Texture2D textureActionWindow;
		public	Texture2D textureNoteA;
		public	Texture2D textureNoteB;
		public	Texture2D textureNoteX;
		public	Texture2D textureNoteY;
		public	Texture2D textureUserinterfaceFrame;
		public	Texture2D textureUserinterfaceCursor;
		public	Texture2D textureFont;
		public	Texture2D textureFontJp0;
		public	Texture2D textureFontJp1;
		public	Texture2D textureFontJp2;
		/// <summary>
		/// Three pages, filled from textureFontJp0, textureFontJp1 and textureFontJp2 in that
		/// order, so index n holds textureFontJpn.
		/// </summary>
		public	Texture2D[] textureFontJpSet;
		// シェーダ
		public Effect effectColor;
		public Effect effectExplosion;
		public Effect effectLava;
		public Effect effectLightning;
		public Effect effectNormalMap;
		public Effect effectPhong;
		public Effect effectSprite2D;
		public Effect effectSprite3D;
		public Effect effectTextureMap;
		public Effect effectSkinned;
		public Effect effectDomeMap;
		public Effect effectShadowMap;
		public Effect effectFunny;

		// 楽曲ライブラリオブジェクト
		public MusicLibrary		musicLibrary;
		// 衣装ライブラリオブジェクト
		public CostumeLibrary	costumeLibrary;
		// 歌詞スクロールテキスト
		public List<string>		xmlLyric01;
		/// <summary>
		/// The six lyric lists are loaded by number from xml_lyric_01 to xml_lyric_06, and this
		/// class does nothing else with them.
		/// </summary>
		public List<string>		xmlLyric02;
		public List<string>		xmlLyric03;
		public List<string>		xmlLyric04;
		public List<string>		xmlLyric05;
		public List<string>		xmlLyric06;
		/// <summary>
		/// Loaded from xml_xnafont_jp. Within this class it is used only to build fontDictionary.
		/// </summary>
		public Dictionary<string,string> xmlFontJp;	// ゴシック体
		/// <summary>
		/// Built from xmlFontJp, so it exists only after LoadGraphicsContent(true) has run.
		/// </summary>
		public FontDictionary	fontDictionary;		// フォント用辞書
		
		// コンストラクタ
		public GameCore(GraphicsDeviceManager graphics,ContentManager content, Game game)
		{
		// The constructor only stores references, records device preferences and hooks events. No
		// asset or audio object is created until Initialize and LoadGraphicsContent are called.
		this.graphics = graphics;
		this.content = content;
		// ゲームの画面の扱いに関する設定
		game.IsFixedTimeStep=true; // 時間間隔で画面描画を行います
		// The fixed time step above makes the game loop call Update at the game's target interval.
		// Vertical sync makes each present wait for the display's retrace.
		graphics.SynchronizeWithVerticalRetrace=true;//垂直同期
		//シェーダーの最低バージョン
		graphics.MinimumVertexShaderProfile = ShaderProfile.VS_3_0;
		// Shader model 3.0 is the minimum for both the vertex and the pixel stage. If the adapter
		// cannot meet it, device creation fails instead of falling back to a lower profile.
		graphics.MinimumPixelShaderProfile = ShaderProfile.PS_3_0;

		//解像度の設定（幅）
		graphics.PreferredBackBufferWidth = 1280;
		//解像度の設定（高さ）
		graphics.PreferredBackBufferHeight = 720;
		
		// The handler runs each time the device manager prepares settings, before a device is
		// created or reset. That is the point where the multisample fields of the presentation
		// parameters can still be changed.
		graphics.PreparingDeviceSettings += PreparingDeviceSettings;
		
		// Registered as a game component so the game loop updates it with everything else. Gamer
		// services calls made elsewhere depend on this component being present.
		game.Components.Add(new GamerServicesComponent(game));
		}
		
		// リソースの初期化および仕様準備を行います
		public void Initialize()
		{
			// 各種資源を初期化します
			audioEngine=new AudioEngine("Content/res/Audio Engine_xbox360.xgs");
	    	// Must come after the engine is created, because both wave banks and the sound bank
	    	// take the engine as their first argument.
	    	waveBank=new WaveBank(audioEngine,"Content/res/Wave Bank_xbox360.xwb");
	    	// Uses the streaming constructor, starting at offset 0; the 16 is passed straight
	    	// through as its packet size argument.
	    	audioBank=new WaveBank(audioEngine,"Content/res/Audio Bank_xbox360.xwb",0,16);
	    	// Created last of the audio objects. It is the sound bank that is passed to
	    	// TaskManager below.
	    	soundBank=new SoundBank(audioEngine,"Content/res/Sound Bank_xbox360.xsb");
	    	// One engine update right after the banks open lets the engine process them before the
	    	// first frame. Update repeats this call every frame from then on.
	    	audioEngine.Update();
	    	// Taskクラスのオブジェクト
			taskStartup		= new TaskStartup();
			// All four task objects are created before TaskManager, because taskStartup is one of
			// its constructor arguments. The sound bank and this object must also already exist
			// when TaskManager is built.
			taskTitle		= new TaskTitle();
			taskSetting		= new TaskSetting();
			taskLive		= new TaskLive();
			// TaskManagerクラスのオブジェクト
			taskManager		= new TaskManager(graphics, content, soundBank, this, taskStartup, 60);
			// DrawManagerクラスのオブジェクト
			drawManager		= new DrawManager(graphics);
			// 乱数を初期化
			random=new Random();
		}
		
		// ゲームに必要なリソースを読み込みます
		public void LoadGraphicsContent(bool loadAllContent)
		{
			// With false nothing is loaded, and every field assigned below keeps its previous
			// value. On a first run that value is null.
			if (loadAllContent)
			{
				// Models come first. modelFunny must be loaded before skinningFunny is read from
				// its Tag at the end of this block.
				modelVolumeRendering= content.Load<Model>("Content/res/model_volumerendering");
				modelHall			= content.Load<Model>("Content/res/model_hall");
				modelSprite3D		= content.Load<Model>("Content/res/model_sprite3D");
				modelShadow			= content.Load<Model>("Content/res/model_shadow");	// モデルではないけど……
				modelScore			= content.Load<Model>("Content/res/model_score");		// モデルではないけど……
				modelFunny			= content.Load<Model>("Content/res/model_funny");
				// テクスチャを読み込みます
				textureEnergyballR					=content.Load<Texture2D>("Content/res/texture_EnergyballR");
				// Each effect texture family comes in five variants, R, G, B, P and Y. Field names
				// and asset names keep the same letter, so adding a variant means adding both the
				// field and the load line.
				textureEnergyballG					=content.Load<Texture2D>("Content/res/texture_EnergyballG");
				textureEnergyballB					=content.Load<Texture2D>("Content/res/texture_EnergyballB");
				textureEnergyballP					=content.Load<Texture2D>("Content/res/texture_EnergyballP");
				textureEnergyballY					=content.Load<Texture2D>("Content/res/texture_EnergyballY");
				textureRadioactiveraysR				=content.Load<Texture2D>("Content/res/texture_radioactiveraysR");
				textureRadioactiveraysG				=content.Load<Texture2D>("Content/res/texture_radioactiveraysG");
				textureRadioactiveraysB				=content.Load<Texture2D>("Content/res/texture_radioactiveraysB");
				textureRadioactiveraysP				=content.Load<Texture2D>("Content/res/texture_radioactiveraysP");
				textureRadioactiveraysY				=content.Load<Texture2D>("Content/res/texture_radioactiveraysY");
				textureStarR						=content.Load<Texture2D>("Content/res/texture_starR");
				textureStarG						=content.Load<Texture2D>("Content/res/texture_starG");
				textureStarB						=content.Load<Texture2D>("Content/res/texture_starB");
				textureStarP						=content.Load<Texture2D>("Content/res/texture_starP");
				textureStarY						=content.Load<Texture2D>("Content/res/texture_starY");
				textureMagiccircleR					=content.Load<Texture2D>("Content/res/texture_magiccircleR");
				textureMagiccircleG					=content.Load<Texture2D>("Content/res/texture_magiccircleG");
				textureMagiccircleB					=content.Load<Texture2D>("Content/res/texture_magiccircleB");
				textureMagiccircleP					=content.Load<Texture2D>("Content/res/texture_magiccircleP");
				textureMagiccircleY					=content.Load<Texture2D>("Content/res/texture_magiccircleY");
				textureMagicspellR					=content.Load<Texture2D>("Content/res/texture_magicspellR");
				textureMagicspellG					=content.Load<Texture2D>("Content/res/texture_magicspellG");
				textureMagicspellB					=content.Load<Texture2D>("Content/res/texture_magicspellB");
				textureMagicspellP					=content.Load<Texture2D>("Content/res/texture_magicspellP");
				textureMagicspellY					=content.Load<Texture2D>("Content/res/texture_magicspellY");
				textureVolumeRenderingFlameR		=content.Load<Texture2D>("Content/res/texture_VolumeRenderingFlameR");
				textureVolumeRenderingFlameG		=content.Load<Texture2D>("Content/res/texture_VolumeRenderingFlameG");
				textureVolumeRenderingFlameB		=content.Load<Texture2D>("Content/res/texture_VolumeRenderingFlameB");
				textureVolumeRenderingFlameP		=content.Load<Texture2D>("Content/res/texture_VolumeRenderingFlameP");
				textureVolumeRenderingFlameY		=content.Load<Texture2D>("Content/res/texture_VolumeRenderingFlameY");
				textureExplosionMask				=content.Load<Texture2D>("Content/res/texture_ExplosionMask");
				textureHallAngelegg					=content.Load<Texture2D>("Content/res/texture_hall_angelegg");
				textureHallDome						=content.Load<Texture2D>("Content/res/texture_hall_dome");
				textureHallLivestage				=content.Load<Texture2D>("Content/res/texture_hall_livestage");
				textureHallSeat						=content.Load<Texture2D>("Content/res/texture_hall_seat");
				textureHallSky						=content.Load<Texture2D>("Content/res/texture_hall_sky");
				textureHallWing						=content.Load<Texture2D>("Content/res/texture_hall_wing");
				textureShadow						=content.Load<Texture2D>("Content/res/texture_shadow");
				textureScore						=content.Load<Texture2D>("Content/res/texture_score");
				textureFunnyArm						=content.Load<Texture2D>("Content/res/texture_funny_arm");
				textureFunnyBase					=content.Load<Texture2D>("Content/res/texture_funny_base");
				textureFunnyBody					=content.Load<Texture2D>("Content/res/texture_funny_body");
				textureFunnyBodyAdd					=content.Load<Texture2D>("Content/res/texture_funny_body_add");
				textureFunnyHair					=content.Load<Texture2D>("Content/res/texture_funny_hair");
				textureFunnyHairRear				=content.Load<Texture2D>("Content/res/texture_funny_hair_rear");
				textureFunnyHead					=content.Load<Texture2D>("Content/res/texture_funny_head");
				textureFunnyLeg						=content.Load<Texture2D>("Content/res/texture_funny_leg");
				textureFunnyTale					=content.Load<Texture2D>("Content/res/texture_funny_tale");
				textureFunnyWrist					=content.Load<Texture2D>("Content/res/texture_funny_wrist");
				textureMikuArm						=content.Load<Texture2D>("Content/res/texture_miku_arm");
				textureMikuBody						=content.Load<Texture2D>("Content/res/texture_miku_body");
				textureMikuBodyAdd					=content.Load<Texture2D>("Content/res/texture_miku_body_add");
				textureMikuHair						=content.Load<Texture2D>("Content/res/texture_miku_hair");
				textureMikuHairRear					=content.Load<Texture2D>("Content/res/texture_miku_hair_rear");
				textureMikuHead						=content.Load<Texture2D>("Content/res/texture_miku_head");
				textureMikuLeg						=content.Load<Texture2D>("Content/res/texture_miku_leg");
				textureMikuTale						=content.Load<Texture2D>("Content/res/texture_miku_tale");
				textureMikuWrist					=content.Load<Texture2D>("Content/res/texture_miku_wrist");
				textureOzArm						=content.Load<Texture2D>("Content/res/texture_oz_arm");
				textureOzBody						=content.Load<Texture2D>("Content/res/texture_oz_body");
				textureOzBodyAdd					=content.Load<Texture2D>("Content/res/texture_oz_body_add");
				textureOzHair						=content.Load<Texture2D>("Content/res/texture_oz_hair");
				textureOzHairRear					=content.Load<Texture2D>("Content/res/texture_oz_hair_rear");
				textureOzHead						=content.Load<Texture2D>("Content/res/texture_oz_head");
				textureOzLeg						=content.Load<Texture2D>("Content/res/texture_oz_leg");
				textureOzTale						=content.Load<Texture2D>("Content/res/texture_oz_tale");
				textureOzWrist						=content.Load<Texture2D>("Content/res/texture_oz_wrist");
				textureRinArm						=content.Load<Texture2D>("Content/res/texture_rin_arm");
				textureRinBody						=content.Load<Texture2D>("Content/res/texture_rin_body");
				textureRinBodyAdd					=content.Load<Texture2D>("Content/res/texture_rin_body_add");
				textureRinHair						=content.Load<Texture2D>("Content/res/texture_rin_hair");
				textureRinHairRear					=content.Load<Texture2D>("Content/res/texture_rin_hair_rear");
				textureRinHead						=content.Load<Texture2D>("Content/res/texture_rin_head");
				textureRinLeg						=content.Load<Texture2D>("Content/res/texture_rin_leg");
				textureRinTale						=content.Load<Texture2D>("Content/res/texture_rin_tale");
				textureRinWrist						=content.Load<Texture2D>("Content/res/texture_rin_wrist");
				textureSizuArm						=content.Load<Texture2D>("Content/res/texture_sizu_arm");
				textureSizuBody						=content.Load<Texture2D>("Content/res/texture_sizu_body");
				textureSizuBodyAdd					=content.Load<Texture2D>("Content/res/texture_sizu_body_add");
				textureSizuHair						=content.Load<Texture2D>("Content/res/texture_sizu_hair");
				textureSizuHairRear					=content.Load<Texture2D>("Content/res/texture_sizu_hair_rear");
				textureSizuHead						=content.Load<Texture2D>("Content/res/texture_sizu_head");
				textureSizuLeg						=content.Load<Texture2D>("Content/res/texture_sizu_leg");
				textureSizuTale						=content.Load<Texture2D>("Content/res/texture_sizu_tale");
				textureSizuWrist					=content.Load<Texture2D>("Content/res/texture_sizu_wrist");
				textureTitle						=content.Load<Texture2D>("Content/res/texture_title");
				textureMusicselect					=content.Load<Texture2D>("Content/res/texture_musicselect");
				textureActionWindow					=content.Load<Texture2D>("Content/res/texture_actionwindow");
				textureNoteA						=content.Load<Texture2D>("Content/res/texture_note_a");
				textureNoteB						=content.Load<Texture2D>("Content/res/texture_note_b");
				textureNoteX						=content.Load<Texture2D>("Content/res/texture_note_x");
				textureNoteY						=content.Load<Texture2D>("Content/res/texture_note_y");
				textureUserinterfaceFrame			=content.Load<Texture2D>("Content/res/texture_userinterface_frame");
				textureUserinterfaceCursor			=content.Load<Texture2D>("Content/res/texture_userinterface_cursor");
				textureFont							=content.Load<Texture2D>("Content/res/texture_xnafont");
				textureFontJp0						=content.Load<Texture2D>("Content/res/texture_xnafont_jp_0");
				textureFontJp1						=content.Load<Texture2D>("Content/res/texture_xnafont_jp_1");
				textureFontJp2						=content.Load<Texture2D>("Content/res/texture_xnafont_jp_2");
				// ボリュームレンダリング用テクスチャを読み込みます
				textureVolumeRenderingNoise		=content.Load<Texture3D>("Content/res/texture_VolumeRenderingNoise");
				// シェーダを読み込みます
				effectColor							=content.Load<Effect>("Content/res/effect_color");
				// All effects are loaded before any MaterialSet is built, because every material
				// entry stores one of these references.
				effectExplosion						=content.Load<Effect>("Content/res/effect_explosion");
				effectLava							=content.Load<Effect>("Content/res/effect_lava");
				effectLightning						=content.Load<Effect>("Content/res/effect_lightning");
				effectNormalMap						=content.Load<Effect>("Content/res/effect_normalMap");
				effectPhong							=content.Load<Effect>("Content/res/effect_phong");
				effectSprite2D						=content.Load<Effect>("Content/res/effect_sprite2D");
				effectSprite3D						=content.Load<Effect>("Content/res/effect_sprite3D");
				effectTextureMap					=content.Load<Effect>("Content/res/effect_textureMap");
				effectSkinned						=content.Load<Effect>("Content/res/effect_skinned");
				effectDomeMap						=content.Load<Effect>("Content/res/effect_domeMap");
				effectShadowMap						=content.Load<Effect>("Content/res/effect_shadowMap");
				effectFunny							=content.Load<Effect>("Content/res/effect_funny");
				// 歌詞テキストを読み込みます
				xmlLyric01							=content.Load<List<string>>("Content/res/xml_lyric_01");
				xmlLyric02							=content.Load<List<string>>("Content/res/xml_lyric_02");
				xmlLyric03							=content.Load<List<string>>("Content/res/xml_lyric_03");
				xmlLyric04							=content.Load<List<string>>("Content/res/xml_lyric_04");
				xmlLyric05							=content.Load<List<string>>("Content/res/xml_lyric_05");
				xmlLyric06							=content.Load<List<string>>("Content/res/xml_lyric_06");
				// This dictionary feeds fontDictionary further down, so it has to be loaded before
				// that point.
				xmlFontJp							=content.Load<Dictionary<string,string>>("Content/res/xml_xnafont_jp");
				// Hallのマテリアルセットをパーツの数ぶん用意します
				materialHall							=new MaterialSet[7];
				// Each slot is reset with Initialize before its effect and tex0 are set. No new
				// instance is assigned to the slot, so the call acts on the element stored in the
				// array.
				materialHall[0].Initialize();
				materialHall[0].effect					=effectTextureMap;
				materialHall[0].tex0					=textureHallSky;
				materialHall[1].Initialize();
				materialHall[1].effect					=effectTextureMap;
				materialHall[1].tex0					=textureHallLivestage;
				materialHall[2].Initialize();
				materialHall[2].effect					=effectTextureMap;
				materialHall[2].tex0					=textureHallAngelegg;
				materialHall[3].Initialize();
				materialHall[3].effect					=effectTextureMap;
				materialHall[3].tex0					=textureHallSeat;
				materialHall[4].Initialize();
				materialHall[4].effect					=effectTextureMap;
				materialHall[4].tex0					=textureHallWing;
				materialHall[5].Initialize();
				materialHall[5].effect					=effectPhong;
				// Entry 5 is the only Hall part drawn with effectPhong, and tex0 is set to null on
				// purpose.
				materialHall[5].tex0					=null;
				materialHall[6].Initialize();
				materialHall[6].effect					=effectDomeMap;
				// Entry 6 is the only Hall entry with effectDomeMap, paired with textureHallDome.
				materialHall[6].tex0					=textureHallDome;
				// Funnyのぶんのマテリアルセットを用意します
				materialFunny							= new MaterialSet[10];
				materialFunny[0].Initialize();
				materialFunny[0].effect					= effectFunny;
				materialFunny[0].tex0					= textureFunnyHead;
				materialFunny[1].Initialize();
				materialFunny[1].effect					= effectFunny;
				materialFunny[1].tex0					= textureFunnyHair;
				materialFunny[2].Initialize();
				materialFunny[2].effect					= effectFunny;
				materialFunny[2].tex0					= textureFunnyArm;
				materialFunny[3].Initialize();
				materialFunny[3].effect					= effectFunny;
				materialFunny[3].tex0					= textureFunnyBody;
				materialFunny[4].Initialize();
				materialFunny[4].effect					= effectFunny;
				materialFunny[4].tex0					= textureFunnyHairRear;
				materialFunny[5].Initialize();
				materialFunny[5].effect					= effectFunny;
				materialFunny[5].tex0					= textureFunnyBodyAdd;
				materialFunny[6].Initialize();
				materialFunny[6].effect					= effectFunny;
				materialFunny[6].tex0					= textureFunnyBase;
				materialFunny[7].Initialize();
				materialFunny[7].effect					= effectFunny;
				materialFunny[7].tex0					= textureFunnyTale;
				materialFunny[8].Initialize();
				materialFunny[8].effect					= effectFunny;
				materialFunny[8].tex0					= textureFunnyLeg;
				materialFunny[9].Initialize();
				materialFunny[9].effect					= effectFunny;
				materialFunny[9].tex0					= textureFunnyWrist;
				// Mikuのぶんのマテリアルセットを用意します
				materialMiku							= new MaterialSet[10];
				materialMiku[0].Initialize();
				materialMiku[0].effect					= effectFunny;
				materialMiku[0].tex0					= textureMikuHead;
				materialMiku[1].Initialize();
				materialMiku[1].effect					= effectFunny;
				materialMiku[1].tex0					= textureMikuHair;
				materialMiku[2].Initialize();
				materialMiku[2].effect					= effectFunny;
				materialMiku[2].tex0					= textureMikuArm;
				materialMiku[3].Initialize();
				materialMiku[3].effect					= effectFunny;
				materialMiku[3].tex0					= textureMikuBody;
				materialMiku[4].Initialize();
				materialMiku[4].effect					= effectFunny;
				materialMiku[4].tex0					= textureMikuHairRear;
				materialMiku[5].Initialize();
				materialMiku[5].effect					= effectFunny;
				materialMiku[5].tex0					= textureMikuBodyAdd;
				materialMiku[6].Initialize();
				materialMiku[6].effect					= effectFunny;
				materialMiku[6].tex0					= textureFunnyBase;
				materialMiku[7].Initialize();
				materialMiku[7].effect					= effectFunny;
				materialMiku[7].tex0					= textureMikuTale;
				materialMiku[8].Initialize();
				materialMiku[8].effect					= effectFunny;
				materialMiku[8].tex0					= textureMikuLeg;
				materialMiku[9].Initialize();
				materialMiku[9].effect					= effectFunny;
				materialMiku[9].tex0					= textureMikuWrist;
				// Ozのぶんのマテリアルセットを用意します
				materialOz								= new MaterialSet[10];
				materialOz[0].Initialize();
				materialOz[0].effect					= effectFunny;
				materialOz[0].tex0						= textureOzHead;
				materialOz[1].Initialize();
				materialOz[1].effect					= effectFunny;
				materialOz[1].tex0						= textureOzHair;
				materialOz[2].Initialize();
				materialOz[2].effect					= effectFunny;
				materialOz[2].tex0						= textureOzArm;
				materialOz[3].Initialize();
				materialOz[3].effect					= effectFunny;
				materialOz[3].tex0						= textureOzBody;
				materialOz[4].Initialize();
				materialOz[4].effect					= effectFunny;
				materialOz[4].tex0						= textureOzHairRear;
				materialOz[5].Initialize();
				materialOz[5].effect					= effectFunny;
				materialOz[5].tex0						= textureOzBodyAdd;
				materialOz[6].Initialize();
				materialOz[6].effect					= effectFunny;
				materialOz[6].tex0						= textureFunnyBase;
				materialOz[7].Initialize();
				materialOz[7].effect					= effectFunny;
				materialOz[7].tex0						= textureOzTale;
				materialOz[8].Initialize();
				materialOz[8].effect					= effectFunny;
				materialOz[8].tex0						= textureOzLeg;
				materialOz[9].Initialize();
				materialOz[9].effect					= effectFunny;
				materialOz[9].tex0						= textureOzWrist;
				// Rinのぶんのマテリアルセットを用意します
				materialRin								= new MaterialSet[10];
				materialRin[0].Initialize();
				materialRin[0].effect					= effectFunny;
				materialRin[0].tex0						= textureRinHead;
				materialRin[1].Initialize();
				materialRin[1].effect					= effectFunny;
				materialRin[1].tex0						= textureRinHair;
				materialRin[2].Initialize();
				materialRin[2].effect					= effectFunny;
				materialRin[2].tex0						= textureRinArm;
				materialRin[3].Initialize();
				materialRin[3].effect					= effectFunny;
				materialRin[3].tex0						= textureRinBody;
				materialRin[4].Initialize();
				materialRin[4].effect					= effectFunny;
				materialRin[4].tex0						= textureRinHairRear;
				materialRin[5].Initialize();
				materialRin[5].effect					= effectFunny;
				materialRin[5].tex0						= textureRinBodyAdd;
				materialRin[6].Initialize();
				materialRin[6].effect					= effectFunny;
				materialRin[6].tex0						= textureFunnyBase;
				materialRin[7].Initialize();
				materialRin[7].effect					= effectFunny;
				materialRin[7].tex0						= textureRinTale;
				materialRin[8].Initialize();
				materialRin[8].effect					= effectFunny;
				materialRin[8].tex0						= textureRinLeg;
				materialRin[9].Initialize();
				materialRin[9].effect					= effectFunny;
				materialRin[9].tex0						= textureRinWrist;
				// Sizuのぶんのマテリアルセットを用意します
				materialSizu							= new MaterialSet[10];
				materialSizu[0].Initialize();
				materialSizu[0].effect					= effectFunny;
				materialSizu[0].tex0					= textureSizuHead;
				materialSizu[1].Initialize();
				materialSizu[1].effect					= effectFunny;
				materialSizu[1].tex0					= textureSizuHair;
				materialSizu[2].Initialize();
				materialSizu[2].effect					= effectFunny;
				materialSizu[2].tex0					= textureSizuArm;
				materialSizu[3].Initialize();
				materialSizu[3].effect					= effectFunny;
				materialSizu[3].tex0					= textureSizuBody;
				materialSizu[4].Initialize();
				materialSizu[4].effect					= effectFunny;
				materialSizu[4].tex0					= textureSizuHairRear;
				materialSizu[5].Initialize();
				materialSizu[5].effect					= effectFunny;
				materialSizu[5].tex0					= textureSizuBodyAdd;
				materialSizu[6].Initialize();
				materialSizu[6].effect					= effectFunny;
				materialSizu[6].tex0					= textureFunnyBase;
				materialSizu[7].Initialize();
				materialSizu[7].effect					= effectFunny;
				materialSizu[7].tex0					= textureSizuTale;
				materialSizu[8].Initialize();
				materialSizu[8].effect					= effectFunny;
				materialSizu[8].tex0					= textureSizuLeg;
				materialSizu[9].Initialize();
				materialSizu[9].effect					= effectFunny;
				materialSizu[9].tex0					= textureSizuWrist;
				// Funny用のアニメーション
				this.skinningFunny						= modelFunny.Tag as SkinningData;
				// Created only once here; this class makes no other AnimationPlayer.
				this.animationFunny						= new AnimationPlayer(this.skinningFunny);
				// フォント用辞書
				textureFontJpSet			= new Texture2D[3];
				// Depends on xmlFontJp, which was loaded earlier in this same block.
				fontDictionary				= new FontDictionary(xmlFontJp);
				textureFontJpSet[0]			= textureFontJp0;
				textureFontJpSet[1]			= textureFontJp1;
				textureFontJpSet[2]			= textureFontJp2;
				// 楽曲ライブラリオブジェクト
				musicLibrary				= new MusicLibrary();
				// 衣装ライブラリオブジェクト
				costumeLibrary				= new CostumeLibrary();
			}
		}
		
		// ゲームの終了時にオーディオ資源を破棄します
		public void UnloadGraphicsContent(bool unloadAllContent)
		{
			// Only a full unload disposes the engine, both wave banks and the sound bank. Models,
			// textures and effects are not released by this method.
			if (unloadAllContent)
			{
				// AudioEngineクラスのインスタンスを破棄
				audioEngine.Dispose();
				// WaveBankクラスのインスタンスを破棄
				waveBank.Dispose();
				// WaveBankクラスのインスタンスを破棄
				audioBank.Dispose();
				// SoundBankクラスのインスタンスを破棄
				soundBank.Dispose();
			}
		}

// ゲームの更新処理
		public GameCoreReturnVal Update(GameTime gameTime)
		{
			// TaskManagerにて、実行中の各タスクのUpdate を実行する
			TaskManagerReturnVal enumTaskManagerReturnVal = taskManager.Update(gameTime, graphics, content, soundBank,this);
			// TaskManagerの戻り値がExitなら、Game1に　戻り値のExitを返す
			if ( enumTaskManagerReturnVal == TaskManagerReturnVal.Exit ) { return GameCoreReturnVal.Exit; }
	    	// サウンドの状態を更新
	    	audioEngine.Update();
			// 呼び出し元のGame1.Updateに　 戻り値のNone返して終了
			return GameCoreReturnVal.None;
		}

// ゲームの描画処理
		public void Draw(GameTime gameTime)
		{
			// TaskManagerにて、実行中の　各タスクのDrawを実行する
			taskManager.Draw(gameTime, graphics, content, soundBank, this);
        }
		
		// タスク管理OnExiting系メソッドの実行
		public void OnExiting(Object sender, EventArgs args)
		{
			// Forwards the exit notice to the task manager. The (object, EventArgs) signature lets
			// this method be attached directly as an EventHandler, for example to Game.Exiting.
			taskManager.OnExiting();
		}

		// マルチサンプリングの設定
		private void PreparingDeviceSettings(object sender, PreparingDeviceSettingsEventArgs e)
		{
			// The parameters object comes from the event args, so changes made to it go into the
			// device the manager is about to create or reset.
			PresentationParameters presentationParameters = e.GraphicsDeviceInformation.PresentationParameters;
			// The adapter being prepared is the one whose multisample support is checked below.
			GraphicsAdapter graphicsAdapter = e.GraphicsDeviceInformation.Adapter;
			// Support is checked against the surface format of the display's current mode.
			SurfaceFormat surfaceFormat = graphicsAdapter.CurrentDisplayMode.Format;
			// Filled by the check with the number of quality levels the adapter reports for four
			// samples.
			int qualityLevels = 0;
			// MSAA（4サンプルに対応しているときだけ使う）
			if (graphicsAdapter.CheckDeviceMultiSampleType(DeviceType.Hardware, surfaceFormat, false, MultiSampleType.FourSamples, out qualityLevels))
			{
				// Applied only when four-sample multisampling is reported as supported. Otherwise
				// the presentation parameters keep their existing multisample settings.
				presentationParameters.MultiSampleType = MultiSampleType.FourSamples;
				// Valid quality values run from 0 to qualityLevels - 1, so this picks the highest
				// one. For example, with 4 levels reported, quality 3 is used.
				presentationParameters.MultiSampleQuality = qualityLevels - 1;
			}
		}
	}
}
