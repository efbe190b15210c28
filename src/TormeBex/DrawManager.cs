/*
 * Draws models, textured sprites, bitmap-font text, filled rectangles, full-screen fades and
 * gauges through the XNA 3.x effect API. The model overloads walk every mesh part and issue an
 * indexed draw inside each effect pass. All other methods fill a shared scratch vertex array with
 * one rectangle, or one outline for the gauge frame, then draw it as a triangle or line strip
 * inside an effect Begin/pass/End bracket. Each method selects its technique by name, so the
 * effect must define the techniques and parameters used here. Any exception thrown during a call
 * ends that call silently, and nothing after the failing step is drawn.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace TormeBex
{
	/// <summary>
	/// Every method reuses the same two vertex arrays. Each call fills the array and submits it
	/// before returning, so the content of one call is never kept for the next.
	/// </summary>
	public class DrawManager
	{
		/// <summary>
		/// For 3D Sprite Buffer
		/// </summary>
		private VertexPositionColorTexture[] faceTexture;
		/// <summary>
		/// faceTexture holds four corners ordered top-left, top-right, bottom-left, bottom-right.
		/// As a TriangleStrip these form triangles (0,1,2) and (1,2,3), which together cover the
		/// rectangle. The 3D sprite, 2D sprite and both text methods share this array and this
		/// declaration.
		/// </summary>
		private VertexDeclaration faceTextureDec;
		/// <summary>
		/// For Gauge & Screen Buffer
		/// </summary>
		private VertexPositionColor[] faceColor;
		/// <summary>
		/// faceColor has five slots. Filled quads use the first four. The gauge frame uses all
		/// five, so its line strip can return to its starting corner.
		/// </summary>
		private VertexDeclaration faceColorDec;

		/// <summary>
		/// Color Scale
		/// </summary>
		public Vector4 mtlDiffuse  = new Vector4(1, 1, 1, 1);
		/// <summary>
		/// These shared material values start at one. Only the materialSet overload of DrawModel
		/// overwrites them, once per drawn mesh part, so after that call they hold the last part's
		/// values. The other methods never read them.
		/// </summary>
		public Vector4 mtlAmbient  = new Vector4(1, 1, 1, 1);
		public Vector4 mtlSpecular = new Vector4(1, 1, 1, 1);
		public Vector4 mtlEmissive = new Vector4(1, 1, 1, 1);
		public float   mtlPower    = 1;

		/// <summary>
		/// Function to initialize.
		/// </summary>
		/// <param name="graphics">GraphicsDeviceManager</param>
		public DrawManager(GraphicsDeviceManager graphics)
		{
			// Both arrays are allocated once and reused, so no draw call allocates vertex storage.
			faceTexture    = new VertexPositionColorTexture[4];
			// The declarations are bound to the device, so graphics.GraphicsDevice must already
			// exist when the constructor runs.
			faceTextureDec = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionColorTexture.VertexElements);
			faceColor      = new VertexPositionColor[5];
			faceColorDec   = new VertexDeclaration(graphics.GraphicsDevice, VertexPositionColor.VertexElements);
		}

		/// <summary>
		/// Function to draw a model.
		/// (with an effect)
		/// </summary>
		/// <param name="graphics">GraphicsDeviceManager</param>
		/// <param name="content">ContentManager</param>
		/// <param name="effect">effect</param>
		/// <param name="model">model</param>
		public void DrawModel(GraphicsDeviceManager graphics, ContentManager content, Effect effect, Model model) {
			// A single try covers the whole loop. An exception in any part skips the remaining
			// parts and the effect.End call.
			try {
				// One effect draws every part. Its parameters must already be set by the caller,
				// and the BasicEffect attached to each mesh part is ignored here.
				effect.Begin();
				foreach (ModelMesh modelMesh in model.Meshes) {
					foreach (ModelMeshPart modelMeshPart in modelMesh.MeshParts) {
						// Parts with no primitives are skipped, because a zero-count draw is not
						// useful.
						if (modelMeshPart.PrimitiveCount > 0) {
							foreach (EffectPass effectPass in effect.CurrentTechnique.Passes) {
								effectPass.Begin();
								// Draw!
								graphics.GraphicsDevice.VertexDeclaration = modelMeshPart.VertexDeclaration;
								graphics.GraphicsDevice.Indices = modelMesh.IndexBuffer;
								graphics.GraphicsDevice.Vertices[0].SetSource(
									modelMesh.VertexBuffer, modelMeshPart.StreamOffset, modelMeshPart.VertexStride);
								// BaseVertex is added to every index read, minVertexIndex is 0,
								// and NumVertices bounds the vertex range. Drawing reads
								// PrimitiveCount triangles starting at StartIndex in the index
								// buffer.
								graphics.GraphicsDevice.DrawIndexedPrimitives(
									PrimitiveType.TriangleList,
									modelMeshPart.BaseVertex,
									0,
									modelMeshPart.NumVertices,
									modelMeshPart.StartIndex,
									modelMeshPart.PrimitiveCount);
								effectPass.End();
							}
						}
					}
				}
				effect.End();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Function to draw a model.
		/// (with materialSet)
		/// </summary>
		/// <param name="graphics">GraphicsDeviceManager</param>
		/// <param name="content">ContentManager</param>
		/// <param name="model">model</param>
		/// <param name="materialSet">materialSet</param>
		public void DrawModel(GraphicsDeviceManager graphics, ContentManager content, Model model, MaterialSet[] materialSet) {
			// meshPartIndex counts mesh parts in flattened order across all meshes. Empty parts
			// are counted too, so materialSet[i] matches the i-th part. For meshes with 2 and 3
			// parts, the second mesh's first part uses index 2.
			int meshPartIndex = 0;

			try {
				foreach (ModelMesh modelMesh in model.Meshes) {
					foreach (ModelMeshPart modelMeshPart in modelMesh.MeshParts) {
						// When materialSet has fewer entries than the model has parts, drawing
						// stops at the first part without a material. An empty array draws
						// nothing.
						if (meshPartIndex >= materialSet.Length)
						{
							return;
						}
						if (modelMeshPart.PrimitiveCount > 0) {
							// Process!
							BasicEffect basicEffect = (BasicEffect)modelMeshPart.Effect;
							// The RGB channels are the model's colour multiplied by the material's
							// scale, while alpha comes from the material alone. For example, a
							// model diffuse red of 0.8 with a scale of 0.5 gives 0.4.
							mtlDiffuse.X  = basicEffect.DiffuseColor.X         * materialSet[meshPartIndex].mtlDiffuse.X;
							mtlDiffuse.Y  = basicEffect.DiffuseColor.Y         * materialSet[meshPartIndex].mtlDiffuse.Y;
							mtlDiffuse.Z  = basicEffect.DiffuseColor.Z         * materialSet[meshPartIndex].mtlDiffuse.Z;
							mtlDiffuse.W  = materialSet[meshPartIndex].mtlDiffuse.W;
							mtlAmbient.X  = basicEffect.AmbientLightColor.X    * materialSet[meshPartIndex].mtlAmbient.X;
							mtlAmbient.Y  = basicEffect.AmbientLightColor.Y    * materialSet[meshPartIndex].mtlAmbient.Y;
							mtlAmbient.Z  = basicEffect.AmbientLightColor.Z    * materialSet[meshPartIndex].mtlAmbient.Z;
							mtlAmbient.W  = materialSet[meshPartIndex].mtlAmbient.W;
							mtlSpecular.X = basicEffect.SpecularColor.X        * materialSet[meshPartIndex].mtlSpecular.X;
							mtlSpecular.Y = basicEffect.SpecularColor.Y        * materialSet[meshPartIndex].mtlSpecular.Y;
							mtlSpecular.Z = basicEffect.SpecularColor.Z        * materialSet[meshPartIndex].mtlSpecular.Z;
							mtlSpecular.W = materialSet[meshPartIndex].mtlSpecular.W;
							mtlEmissive.X = basicEffect.EmissiveColor.X        * materialSet[meshPartIndex].mtlEmissive.X;
							mtlEmissive.Y = basicEffect.EmissiveColor.Y        * materialSet[meshPartIndex].mtlEmissive.Y;
							mtlEmissive.Z = basicEffect.EmissiveColor.Z        * materialSet[meshPartIndex].mtlEmissive.Z;
							mtlEmissive.W = materialSet[meshPartIndex].mtlEmissive.W;
							// Specular power is scaled the same way, so a model power of 16 with a
							// factor of 0.5 becomes 8.
							mtlPower      = basicEffect.SpecularPower          * materialSet[meshPartIndex].mtlPower;
							// Parameters are looked up by name on the material's own effect. If
							// that effect lacks any of them, the throw is caught and the call ends
							// with the remaining parts undrawn.
							Effect effect = materialSet[meshPartIndex].effect;
							effect.Parameters["mtlDiffuse"].SetValue(mtlDiffuse);
							effect.Parameters["mtlAmbient"].SetValue(mtlAmbient);
							effect.Parameters["mtlSpecular"].SetValue(mtlSpecular);
							effect.Parameters["mtlEmissive"].SetValue(mtlEmissive);
							effect.Parameters["mtlPower"].SetValue(mtlPower);
							// All eight texture slots are assigned for every part, whatever the
							// shader samples.
							effect.Parameters["tex0_Tex"].SetValue(materialSet[meshPartIndex].tex0);
							effect.Parameters["tex1_Tex"].SetValue(materialSet[meshPartIndex].tex1);
							effect.Parameters["tex2_Tex"].SetValue(materialSet[meshPartIndex].tex2);
							effect.Parameters["tex3_Tex"].SetValue(materialSet[meshPartIndex].tex3);
							effect.Parameters["tex4_Tex"].SetValue(materialSet[meshPartIndex].tex4);
							effect.Parameters["tex5_Tex"].SetValue(materialSet[meshPartIndex].tex5);
							effect.Parameters["tex6_Tex"].SetValue(materialSet[meshPartIndex].tex6);
							effect.Parameters["tex7_Tex"].SetValue(materialSet[meshPartIndex].tex7);
							// Parameters are set before Begin, so the passes use the new values
							// without a CommitChanges call.
							effect.Begin();
							foreach (EffectPass effectPass in effect.CurrentTechnique.Passes) {
								effectPass.Begin();
								// Draw!
								graphics.GraphicsDevice.VertexDeclaration = modelMeshPart.VertexDeclaration;
								graphics.GraphicsDevice.Indices = modelMesh.IndexBuffer;
								graphics.GraphicsDevice.Vertices[0].SetSource(
									modelMesh.VertexBuffer, modelMeshPart.StreamOffset, modelMeshPart.VertexStride);
								graphics.GraphicsDevice.DrawIndexedPrimitives(
									PrimitiveType.TriangleList,
									modelMeshPart.BaseVertex,
									0,
									modelMeshPart.NumVertices,
									modelMeshPart.StartIndex,
									modelMeshPart.PrimitiveCount);
								
								effectPass.End();
							}
							effect.End();
						}
						// The index advances for every part, drawn or skipped, which keeps the
						// material alignment described above.
						meshPartIndex++;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Function to draw a 3D sprite.
		/// </summary>
		/// <param name="graphics">GraphicsDeviceManager</param>
		/// <param name="content">ContentManager</param>
		/// <param name="effect">effect</param>
		/// <param name="texture">texture</param>
		/// <param name="spriteWidth">sprite width</param>
		/// <param name="spriteHeight">sprite height</param>
		/// <param name="textureX">texture x</param>
		/// <param name="textureY">texture y</param>
		/// <param name="textureWidth">texture width</param>
		/// <param name="textureHeight">texture height</param>
		/// <param name="color">Color</param>
		/// <param name="attribute">Attribute</param>
		/// <param name="matViewProjection">Matrix</param>
		public void DrawSprite3D(GraphicsDeviceManager graphics, ContentManager content, Effect effect, Texture2D texture, float spriteWidth, float spriteHeight, int textureX, int textureY, int textureWidth, int textureHeight, Color color, SpriteAttribute attribute, Matrix matViewProjection) {
			// Builds a quad centred on the origin in the XY plane at z = 0. matViewProjection is
			// passed to the Sprite3D technique to place it on screen.
			try
			{
				// Select Technique
				effect.Parameters["base_Tex"].SetValue(texture);
				effect.Parameters["matViewProjection"].SetValue(matViewProjection);
				effect.CurrentTechnique = effect.Techniques["Sprite3D"];


				// Calculation
				float spriteX1 = -(spriteWidth / 2);
				float spriteX2 = spriteWidth / 2;
				float spriteY1 = spriteHeight / 2;
				float spriteY2 = -(spriteHeight / 2);

				float textureU1 = textureX;
				float textureU2;
				float textureV1 = textureY;
				float textureV2;

				// The source rectangle is given in pixels as origin plus size. The far edges are
				// computed here before normalising.
				textureU2 = textureX + textureWidth;
				textureV2 = textureY + textureHeight;


				// Resize
				textureU1 /= (float)texture.Width;
				textureU2 /= (float)texture.Width;
				textureV1 /= (float)texture.Height;
				textureV2 /= (float)texture.Height;


				//
				// [Sprite]
				// +-------+ 1 +-------+ 1 +-------+ 2 +-------+ 2 +-------+
				// |       |   |       |   |       |   |       |   |       |
				// |       |   |       |   |       |   |       |   |       |
				// |       |   |       |   |       |   |       |   |       |
				// +-------+ 2 +-------+ 2 +-------+ 1 +-------+ 1 +-------+
				textureU1 += (1f / (float)texture.Width / 2f);
				textureU2 -= (1f / (float)texture.Width / 2f);
				textureV1 += (1f / (float)texture.Height / 2f);
				textureV2 -= (1f / (float)texture.Height / 2f);
				// Mirroring swaps the coordinate pair for an axis, as the corner numbers in the
				// diagram above show. Any attribute value other than these three draws the sprite
				// unflipped.
				if (attribute == SpriteAttribute.HorizontalReverse) {
					Swap(ref textureU1, ref textureU2);
				} else if (attribute == SpriteAttribute.VerticalReverse) {
					Swap(ref textureV1, ref textureV2);
				} else if (attribute == SpriteAttribute.AllReverse) {
					Swap(ref textureU1, ref textureU2);
					Swap(ref textureV1, ref textureV2);
				}


				// Set Array
				faceTexture[0].Position.X    = spriteX1;
				faceTexture[0].Position.Y    = spriteY1;
				faceTexture[0].Position.Z    = 0;
				faceTexture[0].Color         = color;
				faceTexture[0].TextureCoordinate.X = textureU1;
				faceTexture[0].TextureCoordinate.Y = textureV1;
	
				faceTexture[1].Position.X    = spriteX2;
				faceTexture[1].Position.Y    = spriteY1;
				faceTexture[1].Position.Z    = 0;
				faceTexture[1].Color         = color;
				faceTexture[1].TextureCoordinate.X = textureU2;
				faceTexture[1].TextureCoordinate.Y = textureV1;
	
				faceTexture[2].Position.X    = spriteX1;
				faceTexture[2].Position.Y    = spriteY2;
				faceTexture[2].Position.Z    = 0;
				faceTexture[2].Color         = color;
				faceTexture[2].TextureCoordinate.X = textureU1;
				faceTexture[2].TextureCoordinate.Y = textureV2;

				faceTexture[3].Position.X    = spriteX2;
				faceTexture[3].Position.Y    = spriteY2;
				faceTexture[3].Position.Z    = 0;
				faceTexture[3].Color         = color;
				faceTexture[3].TextureCoordinate.X = textureU2;
				faceTexture[3].TextureCoordinate.Y = textureV2;


				// Draw!
				effect.Begin();
				foreach (EffectPass effectPass in effect.CurrentTechnique.Passes)
				{
					effectPass.Begin();
					graphics.GraphicsDevice.VertexDeclaration = faceTextureDec;
					graphics.GraphicsDevice.DrawUserPrimitives<VertexPositionColorTexture>(
						PrimitiveType.TriangleStrip, faceTexture, 0, 2);
					effectPass.End();
				}
				effect.End();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Function to draw a 2D sprite.
		/// </summary>
		/// <param name="graphics">GraphicsDeviceManager</param>
		/// <param name="content">ContentManager</param>
		/// <param name="effect">effect</param>
		/// <param name="texture">texture</param>
		/// <param name="spriteX">sprite x</param>
		/// <param name="spriteY">sprite y</param>
		/// <param name="spriteWidth">sprite width</param>
		/// <param name="spriteHeight">sprite height</param>
		/// <param name="textureX">texture x</param>
		/// <param name="textureY">texture y</param>
		/// <param name="textureWidth">texture width</param>
		/// <param name="textureHeight">texture height</param>
		/// <param name="color">Color</param>
		/// <param name="attribute">Attribute</param>
		public void DrawSprite2D(GraphicsDeviceManager graphics, ContentManager content, Effect effect, Texture2D texture, int spriteX, int spriteY, int spriteWidth, int spriteHeight, int textureX, int textureY, int textureWidth, int textureHeight, Color color, SpriteAttribute attribute) {
			// Uses the same quad and texture-coordinate steps as DrawSprite3D. Here the positions
			// are screen values taken directly from spriteX and spriteY, with the first V at the
			// top. No matrix is set, so the Sprite2D technique decides how those values map to the
			// screen.
			try
			{
				// Select Technique
				effect.Parameters["base_Tex"].SetValue(texture);
				effect.CurrentTechnique = effect.Techniques["Sprite2D"];


				// Calculation
				float spriteU1 = spriteX;
				float spriteU2 = spriteX + spriteWidth;
				float spriteV1 = spriteY;
				float spriteV2 = spriteY + spriteHeight;
				
				float textureU1 = textureX;
				float textureU2 = textureX + textureWidth;
				float textureV1 = textureY;
				float textureV2 = textureY + textureHeight;
				

				// Resize
				textureU1 /= (float)texture.Width;
				textureU2 /= (float)texture.Width;
				textureV1 /= (float)texture.Height;
				textureV2 /= (float)texture.Height;

				
				//
				// [Sprite]
				// +-------+ 1 +-------+ 1 +-------+ 2 +-------+ 2 +-------+
				// |       |   |       |   |       |   |       |   |       |
				// |       |   |       |   |       |   |       |   |       |
				// |       |   |       |   |       |   |       |   |       |
				// +-------+ 2 +-------+ 2 +-------+ 1 +-------+ 1 +-------+
				textureU1 += (1f / (float)texture.Width / 2f);
				textureU2 -= (1f / (float)texture.Width / 2f);
				textureV1 += (1f / (float)texture.Height / 2f);
				textureV2 -= (1f / (float)texture.Height / 2f);
				if (attribute == SpriteAttribute.HorizontalReverse) {
					Swap(ref textureU1, ref textureU2);
				} else if (attribute == SpriteAttribute.VerticalReverse) {
					Swap(ref textureV1, ref textureV2);
				} else if (attribute == SpriteAttribute.AllReverse) {
					Swap(ref textureU1, ref textureU2);
					Swap(ref textureV1, ref textureV2);
				}


				// Set Array
				faceTexture[0].Position.X    = spriteU1;
				faceTexture[0].Position.Y    = spriteV1;
				faceTexture[0].Position.Z    = 0;
				faceTexture[0].Color         = color;
				faceTexture[0].TextureCoordinate.X = textureU1;
				faceTexture[0].TextureCoordinate.Y = textureV1;
	
				faceTexture[1].Position.X    = spriteU2;
				faceTexture[1].Position.Y    = spriteV1;
				faceTexture[1].Position.Z    = 0;
				faceTexture[1].Color         = color;
				faceTexture[1].TextureCoordinate.X = textureU2;
				faceTexture[1].TextureCoordinate.Y = textureV1;
	
				faceTexture[2].Position.X    = spriteU1;
				faceTexture[2].Position.Y    = spriteV2;
				faceTexture[2].Position.Z    = 0;
				faceTexture[2].Color         = color;
				faceTexture[2].TextureCoordinate.X = textureU1;
				faceTexture[2].TextureCoordinate.Y = textureV2;

				faceTexture[3].Position.X    = spriteU2;
				faceTexture[3].Position.Y    = spriteV2;
				faceTexture[3].Position.Z    = 0;
				faceTexture[3].Color         = color;
				faceTexture[3].TextureCoordinate.X = textureU2;
				faceTexture[3].TextureCoordinate.Y = textureV2;


				// Draw!
				effect.Begin();
				foreach (EffectPass effectPass in effect.CurrentTechnique.Passes)
				{
					effectPass.Begin();
					graphics.GraphicsDevice.VertexDeclaration = faceTextureDec;
					graphics.GraphicsDevice.DrawUserPrimitives<VertexPositionColorTexture>(
						PrimitiveType.TriangleStrip, faceTexture, 0, 2);
					effectPass.End();
				}
				effect.End();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Function to draw a string.
		/// </summary>
		/// <param name="graphics">GraphicsDeviceManager</param>
		/// <param name="content">ContentManager</param>
		/// <param name="effect">effect</param>
		/// <param name="texture">texture</param>
		/// <param name="x">x</param>
		/// <param name="y">y</param>
		/// <param name="width">width</param>
		/// <param name="height">height</param>
		/// <param name="interval">interval</param>
		/// <param name="colorUpper">color upper</param>
		/// <param name="colorLower">color lower</param>
		/// <param name="text">string</param>
		public void DrawText(GraphicsDeviceManager graphics, ContentManager content, Effect effect, Texture2D texture, int x, int y, int width, int height, int interval, Color colorUpper, Color colorLower, string text) {
			// Draws text from a fixed-grid font sheet. Glyphs run from space to '~', 10 per row,
			// in 24×40-pixel cells. Each glyph is read from a 22×38 area inset by one pixel.
			try
			{
				// Select Technique
				effect.Parameters["base_Tex"].SetValue(texture);
				effect.CurrentTechnique = effect.Techniques["Sprite2D"];


				// Calculation
				for (int index = 0; index < text.Length; index++)
				{
					// Characters outside the space-to-'~' range draw nothing and do not advance x.
					if (' ' <= text[index] && '~' >= text[index])
					{
						// charCode picks the cell. For 'A', 65 − 32 = 33, which is column 3 and
						// row 3. That gives U from 73 to 95 and V from 121 to 159 in pixels before
						// normalising.
						int     charCode  = (int)text[index] - (int)' ';
						float   screenU1  = x;
						float   screenU2  = x + width;
						float   screenV1  = y;
						float   screenV2  = y + height;
						float   textureU1 = (charCode % 10) * 24 + 1;
						float   textureV1 = (charCode / 10) * 40 + 1;
						float   textureU2 = textureU1 + 22;
						float   textureV2 = textureV1 + 38;
						textureU1 /= (float)texture.Width;
						textureU2 /= (float)texture.Width;
						textureV1 /= (float)texture.Height;
						textureV2 /= (float)texture.Height;
						textureU1 += (1f / (float)texture.Width / 2f);
						textureU2 -= (1f / (float)texture.Width / 2f);
						textureV1 += (1f / (float)texture.Height / 2f);
						textureV2 -= (1f / (float)texture.Height / 2f);

						faceTexture[0].Position.X    = screenU1;
						faceTexture[0].Position.Y    = screenV1;
						faceTexture[0].Position.Z    = 0;
						// The top two corners take colorUpper and the bottom two take colorLower,
						// so each glyph gets a vertical gradient.
						faceTexture[0].Color         = colorUpper;
						faceTexture[0].TextureCoordinate.X = textureU1;
						faceTexture[0].TextureCoordinate.Y = textureV1;
			
						faceTexture[1].Position.X    = screenU2;
						faceTexture[1].Position.Y    = screenV1;
						faceTexture[1].Position.Z    = 0;
						faceTexture[1].Color         = colorUpper;
						faceTexture[1].TextureCoordinate.X = textureU2;
						faceTexture[1].TextureCoordinate.Y = textureV1;
			
						faceTexture[2].Position.X    = screenU1;
						faceTexture[2].Position.Y    = screenV2;
						faceTexture[2].Position.Z    = 0;
						faceTexture[2].Color         = colorLower;
						faceTexture[2].TextureCoordinate.X = textureU1;
						faceTexture[2].TextureCoordinate.Y = textureV2;
		
						faceTexture[3].Position.X    = screenU2;
						faceTexture[3].Position.Y    = screenV2;
						faceTexture[3].Position.Z    = 0;
						faceTexture[3].Color         = colorLower;
						faceTexture[3].TextureCoordinate.X = textureU2;
						faceTexture[3].TextureCoordinate.Y = textureV2;						


						// Draw!
						effect.Begin();
						foreach (EffectPass effectPass in effect.CurrentTechnique.Passes)
						{
							effectPass.Begin();
							graphics.GraphicsDevice.VertexDeclaration = faceTextureDec;
							graphics.GraphicsDevice.DrawUserPrimitives<VertexPositionColorTexture>(
								PrimitiveType.TriangleStrip, faceTexture, 0, 2);
							effectPass.End();
						}
						effect.End();

						// The pen moves by width plus interval. With width 16 and interval 2,
						// successive glyphs start 18 units apart.
						x += width + interval;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Function to draw a string.
		/// </summary>
		/// <param name="graphics">GraphicsDeviceManager</param>
		/// <param name="content">ContentManager</param>
		/// <param name="effect">effect</param>
		/// <param name="textures">textures</param>
		/// <param name="dictionary">FontDictionary</param>
		/// <param name="x">x</param>
		/// <param name="y">y</param>
		/// <param name="width">width</param>
		/// <param name="height">height</param>
		/// <param name="interval">interval</param>
		/// <param name="colorUpper">color upper</param>
		/// <param name="colorLower">color lower</param>
		/// <param name="text">string</param>
		public void DrawText(GraphicsDeviceManager graphics, ContentManager content, Effect effect, Texture2D[] textures, FontDictionary dictionary, int x, int y, int width, int height, int interval, Color colorUpper, Color colorLower, string text) {
			// Draws text whose glyphs are found through a FontDictionary and may sit on different
			// textures. Each glyph reads a 38×38-pixel area starting one pixel inside the
			// dictionary's origin. The screen quad is grown by one unit on every side, so x = 10
			// with width 20 spans 9 to 31.
			try
			{
				// Select Technique
				effect.CurrentTechnique = effect.Techniques["Sprite2D"];


				// Calculation
				for (int index = 0; index < text.Length; index++)
				{
					float screenU1  = x - 1;
					float screenU2  = x + 1 + width;
					float screenV1  = y - 1;
					float screenV2  = y + 1 + height;
					float textureU1;
					float textureU2;
					float textureV1;
					float textureV2;

					FontDictionaryData fontDictionaryData;
					// Each character is looked up as a one-character string. A textureID of -1
					// draws nothing for that character and does not advance x.
					dictionary.GetFontDictionaryData(text[index].ToString(), out fontDictionaryData);
					if (fontDictionaryData.textureID != -1)
					{
						// The texture is chosen and bound per character, since consecutive glyphs
						// may come from different sheets in textures.
						Texture2D texture = textures[fontDictionaryData.textureID];
						effect.Parameters["base_Tex"].SetValue(texture);

						textureU1 = fontDictionaryData.textureU + 1;
						textureV1 = fontDictionaryData.textureV + 1;
						textureU2 = textureU1 + 38;
						textureV2 = textureV1 + 38;
						// textureU1 and the others are floats, so these divisions are
						// floating-point even though Width is an int.
						textureU1 /= texture.Width;
						textureU2 /= texture.Width;
						textureV1 /= texture.Height;
						textureV2 /= texture.Height;
						textureU1 += (1f / (float)texture.Width / 2f);
						textureU2 -= (1f / (float)texture.Width / 2f);
						textureV1 += (1f / (float)texture.Height / 2f);
						textureV2 -= (1f / (float)texture.Height / 2f);

						faceTexture[0].Position.X    = screenU1;
						faceTexture[0].Position.Y    = screenV1;
						faceTexture[0].Position.Z    = 0;
						faceTexture[0].Color         = colorUpper;
						faceTexture[0].TextureCoordinate.X = textureU1;
						faceTexture[0].TextureCoordinate.Y = textureV1;
			
						faceTexture[1].Position.X    = screenU2;
						faceTexture[1].Position.Y    = screenV1;
						faceTexture[1].Position.Z    = 0;
						faceTexture[1].Color         = colorUpper;
						faceTexture[1].TextureCoordinate.X = textureU2;
						faceTexture[1].TextureCoordinate.Y = textureV1;
			
						faceTexture[2].Position.X    = screenU1;
						faceTexture[2].Position.Y    = screenV2;
						faceTexture[2].Position.Z    = 0;
						faceTexture[2].Color         = colorLower;
						faceTexture[2].TextureCoordinate.X = textureU1;
						faceTexture[2].TextureCoordinate.Y = textureV2;
		
						faceTexture[3].Position.X    = screenU2;
						faceTexture[3].Position.Y    = screenV2;
						faceTexture[3].Position.Z    = 0;
						faceTexture[3].Color         = colorLower;
						faceTexture[3].TextureCoordinate.X = textureU2;
						faceTexture[3].TextureCoordinate.Y = textureV2;						


						// Draw!
						effect.Begin();
						foreach (EffectPass effectPass in effect.CurrentTechnique.Passes)
						{
							effectPass.Begin();
							graphics.GraphicsDevice.VertexDeclaration = faceTextureDec;
							graphics.GraphicsDevice.DrawUserPrimitives<VertexPositionColorTexture>(
								PrimitiveType.TriangleStrip, faceTexture, 0, 2);
							effectPass.End();
						}
						effect.End();

						// The pen advances by width plus interval, the same as in the grid-font
						// overload.
						x += width + interval;
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Function to draw the fade.
		/// </summary>
		/// <param name="graphics">GraphicsDeviceManager</param>
		/// <param name="content">ContentManager</param>
		/// <param name="effect">effect</param>
		/// <param name="color">Color</param>
		public void DrawFade(GraphicsDeviceManager graphics, ContentManager content, Effect effect, Color color) {
			// Fills one fixed 1280×720 rectangle with a single colour using the Color technique.
			// The whole rectangle, and so the whole screen at that size, is shaded uniformly.
			try {
				// Select Technique
				effect.CurrentTechnique = effect.Techniques["Color"];


				// Calculation
				float screenU1 = 0;
				// The rectangle size is fixed here and does not read the device's viewport.
				float screenU2 = 0 + 1280;
				float screenV1 = 0;
				float screenV2 = 0 + 720;

				faceColor[0].Position.X = screenU1;
				faceColor[0].Position.Y = screenV1;
				faceColor[0].Position.Z = 0;
				faceColor[0].Color      = color;
	
				faceColor[1].Position.X = screenU2;
				faceColor[1].Position.Y = screenV1;
				faceColor[1].Position.Z = 0;
				faceColor[1].Color      = color;
	
				faceColor[2].Position.X = screenU1;
				faceColor[2].Position.Y = screenV2;
				faceColor[2].Position.Z = 0;
				faceColor[2].Color      = color;

				faceColor[3].Position.X = screenU2;
				faceColor[3].Position.Y = screenV2;
				faceColor[3].Position.Z = 0;
				faceColor[3].Color      = color;


				// Draw!
				effect.Begin();
				foreach (EffectPass effectPass in effect.CurrentTechnique.Passes)
				{
					effectPass.Begin();
					graphics.GraphicsDevice.VertexDeclaration = faceColorDec;
					graphics.GraphicsDevice.DrawUserPrimitives<VertexPositionColor>(
						PrimitiveType.TriangleStrip, faceColor, 0, 2);
					effectPass.End();
				}
				effect.End();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Function to draw a rect.
		/// </summary>
		/// <param name="graphics">GraphicsDeviceManager</param>
		/// <param name="content">ContentManager</param>
		/// <param name="effect">effect</param>
		/// <param name="x">x</param>
		/// <param name="y">y</param>
		/// <param name="width">width</param>
		/// <param name="height">height</param>
		/// <param name="colorUpper">color upper</param>
		/// <param name="colorLower">color lower</param>
		public void DrawRect(GraphicsDeviceManager graphics, ContentManager content, Effect effect, int x, int y, int width, int height, Color colorUpper, Color colorLower) {
			// Fills the rectangle from x, y with size width by height. The top corners take
			// colorUpper and the bottom corners take colorLower, giving a vertical gradient.
			try {
				// Select Technique
				effect.CurrentTechnique = effect.Techniques["Color"];


				// Calculation
				float screenU1 = x;
				float screenU2 = x + width;
				float screenV1 = y;
				float screenV2 = y + height;

				faceColor[0].Position.X = screenU1;
				faceColor[0].Position.Y = screenV1;
				faceColor[0].Position.Z = 0;
				faceColor[0].Color      = colorUpper;
	
				faceColor[1].Position.X = screenU2;
				faceColor[1].Position.Y = screenV1;
				faceColor[1].Position.Z = 0;
				faceColor[1].Color      = colorUpper;
	
				faceColor[2].Position.X = screenU1;
				faceColor[2].Position.Y = screenV2;
				faceColor[2].Position.Z = 0;
				faceColor[2].Color      = colorLower;

				faceColor[3].Position.X = screenU2;
				faceColor[3].Position.Y = screenV2;
				faceColor[3].Position.Z = 0;
				faceColor[3].Color      = colorLower;


				// Draw!
				effect.Begin();
				foreach (EffectPass effectPass in effect.CurrentTechnique.Passes)
				{
					effectPass.Begin();
					graphics.GraphicsDevice.VertexDeclaration = faceColorDec;
					graphics.GraphicsDevice.DrawUserPrimitives<VertexPositionColor>(
						PrimitiveType.TriangleStrip, faceColor, 0, 2);
					effectPass.End();
				}
				effect.End();
			}
			catch (Exception)
			{
			}			
		}

		/// <summary>
		/// Function to draw a gauge.
		/// </summary>
		/// <param name="graphics">GraphicsDeviceManager</param>
		/// <param name="content">ContentManager</param>
		/// <param name="effect">effect</param>
		/// <param name="x">x</param>
		/// <param name="y">y</param>
		/// <param name="width">width</param>
		/// <param name="height">height</param>
		/// <param name="t">t</param>
		/// <param name="colorGaugeUpper">color gauge upper</param>
		/// <param name="colorGaugeLower">color gauge lower</param>
		/// <param name="colorFrameUpper">color frame upper</param>
		/// <param name="colorFrameLower">color frame lower</param>
		/// <param name="attribute">Attribute</param>
		public void DrawGauge(GraphicsDeviceManager graphics, ContentManager content, Effect effect, int x, int y, int width, int height, float t, Color colorGaugeUpper, Color colorGaugeLower, Color colorFrameUpper, Color colorFrameLower, GaugeAttribute attribute) {
			// Draws a filled bar for fraction t, then always draws an outline of the full gauge
			// rectangle on top.
			try {
				// Select Technique
				effect.CurrentTechnique = effect.Techniques["Color"];


				// Draw Gauge
				if (0f < t && t <= 1f) {
					// The fill width is truncated toward zero. With width 100 and t 0.333, w1 is
					// 33.
					int   w1 = (int)(width * t);
					float screenU1 = (0);
					float screenU2 = (0);
					float screenV1 = (0);
					float screenV2 = (0);
					// Left grows the bar from the left edge. Right anchors it to the right edge:
					// with x 10, width 100 and w1 33, the bar spans 77 to 110.
					if (attribute == GaugeAttribute.Left) {
						screenU1 = x;
						screenU2 = x + w1;
						screenV1 = y;
						screenV2 = y + height;
					} else if (attribute == GaugeAttribute.Right) {
						screenU1 = x + (width - w1);
						screenU2 = x + width;
						screenV1 = y;
						screenV2 = y + height;
					}

					faceColor[0].Position.X = screenU1;
					faceColor[0].Position.Y = screenV1;
					faceColor[0].Position.Z = 0;
					faceColor[0].Color      = colorGaugeUpper;
		
					faceColor[1].Position.X = screenU2;
					faceColor[1].Position.Y = screenV1;
					faceColor[1].Position.Z = 0;
					faceColor[1].Color      = colorGaugeUpper;
		
					faceColor[2].Position.X = screenU1;
					faceColor[2].Position.Y = screenV2;
					faceColor[2].Position.Z = 0;
					faceColor[2].Color      = colorGaugeLower;

					faceColor[3].Position.X = screenU2;
					faceColor[3].Position.Y = screenV2;
					faceColor[3].Position.Z = 0;
					faceColor[3].Color      = colorGaugeLower;


					// Draw!
					effect.Begin();
					foreach (EffectPass effectPass1 in effect.CurrentTechnique.Passes)
					{
						effectPass1.Begin();
						graphics.GraphicsDevice.VertexDeclaration = faceColorDec;
						graphics.GraphicsDevice.DrawUserPrimitives<VertexPositionColor>(
							PrimitiveType.TriangleStrip, faceColor, 0, 2);
						effectPass1.End();
					}
					effect.End();
				}


				// Draw FrameLine
				float screenU3 = x;
				float screenU4 = x + width;
				float screenV3 = y;
				float screenV4 = y + height;

				// The outline walks around the rectangle: top-left, top-right, bottom-right,
				// bottom-left, then back to top-left in slot 4. That gives four line segments, an
				// order unlike the strip order used for filled quads.
				faceColor[0].Position.X = screenU3;
				faceColor[0].Position.Y = screenV3;
				faceColor[0].Position.Z = 0;
				faceColor[0].Color      = colorFrameUpper;
	
				faceColor[1].Position.X = screenU4;
				faceColor[1].Position.Y = screenV3;
				faceColor[1].Position.Z = 0;
				faceColor[1].Color      = colorFrameUpper;
	
				faceColor[2].Position.X = screenU4;
				faceColor[2].Position.Y = screenV4;
				faceColor[2].Position.Z = 0;
				faceColor[2].Color      = colorFrameLower;

				faceColor[3].Position.X = screenU3;
				faceColor[3].Position.Y = screenV4;
				faceColor[3].Position.Z = 0;
				faceColor[3].Color      = colorFrameLower;

				faceColor[4].Position.X = screenU3;
				faceColor[4].Position.Y = screenV3;
				faceColor[4].Position.Z = 0;
				// The closing corner repeats the top colour, so the left edge blends from
				// colorFrameLower back up to colorFrameUpper.
				faceColor[4].Color      = colorFrameUpper;


				// Draw!
				effect.Begin();
				foreach (EffectPass effectPass2 in effect.CurrentTechnique.Passes)
				{		
					effectPass2.Begin();
					graphics.GraphicsDevice.VertexDeclaration = faceColorDec;
					graphics.GraphicsDevice.DrawUserPrimitives<VertexPositionColor>(
						PrimitiveType.LineStrip, faceColor, 0, 4);
					effectPass2.End();
				}
				effect.End();
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Function to swap between two variables.
		/// </summary>
		/// <param name="paramA">paramA</param>
		/// <param name="paramB">paramB</param>
		private static void Swap(ref float paramA, ref float paramB) {
			// Exchanges the two values through a temporary. It is used to mirror texture
			// coordinates.
			float temp = paramA;
			paramA = paramB;
			paramB = temp;
		}
	}
}
