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
}
