using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace TormeBex
{
	/// <summary>
	/// 入力対応ボタン
	/// </summary>
	public enum InputButton
	{
		/// <summary>
		/// Up
		/// </summary>
		Up			= 0x00000001,
		/// <summary>
		/// Down
		/// </summary>
		Down		= 0x00000002,
		/// <summary>
		/// Left
		/// </summary>
		Left		= 0x00000004,
		/// <summary>
		/// Right
		/// </summary>
		Right		= 0x00000008,
		/// <summary>
		/// A
		/// </summary>
		A			= 0x00000010,
		/// <summary>
		/// B
		/// </summary>
		B			= 0x00000020,
		/// <summary>
		/// X
		/// </summary>
		X			= 0x00000040,
		/// <summary>
		/// Y
		/// </summary>
		Y			= 0x00000080,
		/// <summary>
		/// LB
		/// </summary>
		LeftShoulder	= 0x00000100,
		/// <summary>
		/// RB
		/// </summary>
		RightShoulder	= 0x00000200,
		/// <summary>
		/// LS
		/// </summary>
		LeftStick		= 0x00000400,
		/// <summary>
		/// RS
		/// </summary>
		RightStick		= 0x00000800,
		/// <summary>
		/// Start
		/// </summary>
		Start			= 0x00001000,
		/// <summary>
		/// Back
		/// </summary>
		Back			= 0x00002000,
	};

	/// <summary>
	/// 入力管理クラス
	/// </summary>
	public class InputManager
	{
		/// <summary>
		/// ゲームパッドのボタン（InputButtonのビット順）
		/// </summary>
		private static readonly Buttons[] buttons = {
			Buttons.DPadUp, Buttons.DPadDown, Buttons.DPadLeft, Buttons.DPadRight,
			Buttons.A, Buttons.B, Buttons.X, Buttons.Y,
			Buttons.LeftShoulder, Buttons.RightShoulder, Buttons.LeftStick, Buttons.RightStick,
			Buttons.Start, Buttons.Back,
		};

		private PlayerIndex playerIndex;	// 操作プレイヤー
		private int state;					// 押されているボタン
		private int stateDown;				// 押されたボタン
		private Vector2 leftThumb;			// 左スティック

		/// <summary>
		/// 初期化（押しっぱなしのボタンは押されたことにしない）
		/// </summary>
		public void Initialize(PlayerIndex playerIndex)
		{
			this.playerIndex = playerIndex;
			// Reading the current state here, rather than zero, means a button already held at
			// this point is not reported as a new press on the next Update.
			state = GetState(GamePad.GetState(playerIndex));
			// Nothing counts as pressed until the first Update compares against the state read
			// above.
			stateDown = 0;
			leftThumb = Vector2.Zero;
		}

		/// <summary>
		/// 入力サンプリング
		/// </summary>
		public void Update()
		{
			GamePadState gamePadState = GamePad.GetState(playerIndex);
			int stateNew = GetState(gamePadState);
			// Only bits that are set now and were clear last sample, so a held button fires once.
			// Example: previous 0x10 (A), now 0x30 (A+B) gives 0x20 (B only).
			stateDown = stateNew & ~state;
			state = stateNew;
			leftThumb = gamePadState.ThumbSticks.Left;
		}

		/// <summary>
		/// 押されたボタン（InputButtonのビット）を取得
		/// </summary>
		public int GetStateDown()
		{
			return stateDown;
		}

		/// <summary>
		/// 左スティックを取得
		/// </summary>
		public Vector2 GetLeftThumb()
		{
			return leftThumb;
		}

		/// <summary>
		/// ボタンを押したプレイヤー（0～3、いなければ-1）を取得
		/// </summary>
		public static int GetControlPlayerIndex()
		{
			// Pads are checked from index 0 to 3, so if several pads are pressed at once the
			// lowest index wins.
			for (int i = 0; i < 4; i++) {
				if (GetState(GamePad.GetState((PlayerIndex)i)) != 0) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// ゲームパッドの状態をInputButtonのビットにする
		/// </summary>
		private static int GetState(GamePadState gamePadState)
		{
			int state = 0;
			for (int i = 0; i < buttons.Length; i++) {
				if (gamePadState.IsButtonDown(buttons[i])) {
					// Bit i comes from buttons[i], so the array order must match the InputButton
					// values (Up=1<<0 through Back=1<<13).
					state |= 1 << i;
				}
			}
			return state;
		}
	}
}
