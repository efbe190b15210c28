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
}
