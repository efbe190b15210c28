/*
 * Enumerations shared by the user-interface code: message kinds, UI status, gauge side, sprite
 * flipping, the operations sent to a UI, the commands it issues and the sounds it plays.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;


namespace TormeBex
{
	public enum UserInterfaceMessage{
		None,
		Command,
		Active,
		Input,
		Sound,
		Size,
		Status,
	}

	public enum UserInterfaceStatus{
		None,
		Active,
		Show,
	}

	public enum GaugeAttribute{
		Left,
		Right,
	}

	//Spriteの属性
	public enum SpriteAttribute{ 
		None,
		HorizontalReverse,
		VerticalReverse,
		AllReverse,
	};

	//UIへの操作（UserInterfaceManagerが送る入力）
	public enum Operate{
		Up,
		Right,
		Down,
		Left,
		Decide,
		Cancel,
		X,
		Y,
	}

	//UIが発行するコマンド
	public enum UserInterfaceCommand{
		Ok,
		Cancel,
		Cursor,
	}

	//UIが鳴らす音の種類
	public enum UserInterfaceSound{
		System,
	}

	//システム音
	public enum UserInterfaceSystemSound{
		Decide,
		Cancel,
		Change,
	}
}
