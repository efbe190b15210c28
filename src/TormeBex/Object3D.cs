/*
 * Holds one material's lighting colours, specular power, eight texture slots and an effect as a
 * plain value type. A default struct has every field zero or null, so Initialize is what gives the
 * neutral starting material.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using SkinnedModel;

namespace TormeBex
{
	/// <summary>
	/// マテリアルセット構造体
	/// </summary>
	public struct MaterialSet
	{
		public Vector4 mtlDiffuse;					// DiffuseColor
		public Vector4 mtlAmbient;					// AmbientColor
		public Vector4 mtlSpecular;					// SpecularColor
		public Vector4 mtlEmissive;					// EmissiveColor
		public float mtlPower;						// SpecularPower
		public Texture2D tex0;						// Texture0
		public Texture2D tex1;						// Texture1
		public Texture2D tex2;						// Texture2
		public Texture2D tex3;						// Texture3
		public Texture2D tex4;						// Texture4
		public Texture2D tex5;						// Texture5
		public Texture2D tex6;						// Texture6
		public Texture2D tex7;						// Texture7
		public Effect effect;						// Effect

		/// <summary>
		/// Sets all four colours to opaque white (1,1,1,1) and the power to 1, and clears every
		/// texture slot and the effect, so a reused value keeps nothing from before.
		/// </summary>
		public void Initialize()
		{
			mtlDiffuse.X = 1.0f;
			mtlDiffuse.Y = 1.0f;
			mtlDiffuse.Z = 1.0f;
			mtlDiffuse.W = 1.0f;
			mtlAmbient.X = 1.0f;
			mtlAmbient.Y = 1.0f;
			mtlAmbient.Z = 1.0f;
			mtlAmbient.W = 1.0f;
			mtlSpecular.X = 1.0f;
			mtlSpecular.Y = 1.0f;
			mtlSpecular.Z = 1.0f;
			mtlSpecular.W = 1.0f;
			mtlEmissive.X = 1.0f;
			mtlEmissive.Y = 1.0f;
			mtlEmissive.Z = 1.0f;
			mtlEmissive.W = 1.0f;
			mtlPower = 1.0f;
			tex0 = null;
			tex1 = null;
			tex2 = null;
			tex3 = null;
			tex4 = null;
			tex5 = null;
			tex6 = null;
			tex7 = null;
			effect = null;
		}
	}
}
