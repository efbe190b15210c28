// Stand-in for XNA Framework 3.1 (Microsoft.Xna.Framework.Graphics): draws nothing; prints a screen frame's draws.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Microsoft.Xna.Framework.Graphics
{
	public interface IGraphicsDeviceService
	{
		GraphicsDevice GraphicsDevice { get; }
	}

	public enum PrimitiveType { PointList, LineList, LineStrip, TriangleList, TriangleStrip, TriangleFan }
	public enum ShaderProfile { VS_3_0, PS_3_0 }
	public enum SurfaceFormat { Color }
	public enum DeviceType { Hardware }
	public enum MultiSampleType { None, FourSamples }

	public class GraphicsDevice
	{
		internal bool Recording;
		internal List<string> Recorded = new List<string>();
		internal Effect CurrentEffect;

		internal GraphicsDevice()
		{
			Vertices = new VertexStreamCollection();
		}

		public VertexDeclaration VertexDeclaration { get; set; }
		public IndexBuffer Indices { get; set; }
		public VertexStreamCollection Vertices { get; private set; }

		public void Clear(Color color)
		{
		}

		public void DrawIndexedPrimitives(PrimitiveType primitiveType, int baseVertex, int minVertexIndex, int numVertices, int startIndex, int primitiveCount)
		{
			if (!Recording)
				return;
			// Only the technique, the texture bound to tex0_Tex and the primitive count reach the
			// record; the other arguments are ignored, where XNA would draw from the bound
			// buffers.
			Recorded.Add("model " + TechniqueName() + " " + TextureName("tex0_Tex") + " " + primitiveCount.ToString(CultureInfo.InvariantCulture));
		}

		public void DrawUserPrimitives<T>(PrimitiveType primitiveType, T[] data, int vertexOffset, int primitiveCount)
		{
			if (!Recording)
				return;
			int vertexCount;
			switch (primitiveType)
			{
				case PrimitiveType.PointList: vertexCount = primitiveCount; break;
				case PrimitiveType.LineList: vertexCount = primitiveCount * 2; break;
				case PrimitiveType.LineStrip: vertexCount = primitiveCount + 1; break;
				case PrimitiveType.TriangleList: vertexCount = primitiveCount * 3; break;
				default: vertexCount = primitiveCount + 2; break;
			}
			object first = data[vertexOffset];
			object last = data[vertexOffset + vertexCount - 1];
			Texture2D texture = CurrentEffect == null ? null : CurrentEffect.Parameters["base_Tex"].Value as Texture2D;
			Recorded.Add("quad " + TechniqueName() + " " + TextureName("base_Tex")
				+ " " + Pair(PositionOf(first)) + " " + Pair(PositionOf(last))
				+ " " + Pair(TexelOf(first, texture)) + " " + Pair(TexelOf(last, texture)));
		}

		string TechniqueName()
		{
			if (CurrentEffect == null || CurrentEffect.CurrentTechnique == null)
				return "-";
			return CurrentEffect.CurrentTechnique.Name;
		}

		string TextureName(string parameter)
		{
			Texture texture = CurrentEffect == null ? null : CurrentEffect.Parameters[parameter].Value as Texture;
			return texture == null ? "-" : texture.Name;
		}

		static Vector2 PositionOf(object vertex)
		{
			// A vertex of any type other than these two throws an InvalidCastException here, while
			// XNA draws any vertex struct that matches the declaration.
			Vector3 position = vertex is VertexPositionColorTexture textured ? textured.Position : ((VertexPositionColor)vertex).Position;
			return new Vector2(position.X, position.Y);
		}

		static Vector2 TexelOf(object vertex, Texture2D texture)
		{
			if (texture == null || !(vertex is VertexPositionColorTexture textured))
				return Vector2.Zero;
			return new Vector2(textured.TextureCoordinate.X * texture.Width, textured.TextureCoordinate.Y * texture.Height);
		}

		static string Pair(Vector2 v)
		{
			return v.X.ToString(CultureInfo.InvariantCulture) + "," + v.Y.ToString(CultureInfo.InvariantCulture);
		}
	}

	// Every stream draws nothing, so one object stands for all of them.
	public class VertexStreamCollection
	{
		VertexStream stream = new VertexStream();

		public VertexStream this[int index]
		{
			get { return stream; }
		}
	}

	public class VertexStream
	{
		public void SetSource(VertexBuffer vertexBuffer, int offsetInBytes, int vertexStride)
		{
		}
	}

	public struct VertexElement
	{
	}

	public class VertexDeclaration
	{
		public VertexDeclaration(GraphicsDevice graphicsDevice, VertexElement[] elements)
		{
		}
	}

	public struct VertexPositionColorTexture
	{
		public Vector3 Position;
		public Color Color;
		public Vector2 TextureCoordinate;

		/// <summary>
		/// Empty here, while XNA lists the position, colour and texture coordinate elements;
		/// nothing in this stub reads the elements.
		/// </summary>
		public static readonly VertexElement[] VertexElements = new VertexElement[0];
	}

	public struct VertexPositionColor
	{
		public Vector3 Position;
		public Color Color;

		public static readonly VertexElement[] VertexElements = new VertexElement[0];
	}

	public class IndexBuffer
	{
	}

	public class VertexBuffer
	{
	}

	public abstract class Texture
	{
		public string Name { get; set; }
	}

	public class Texture2D : Texture
	{
		internal Texture2D(string name, int width, int height)
		{
			Name = name;
			Width = width;
			Height = height;
		}

		public int Width { get; private set; }
		public int Height { get; private set; }
	}

	public class Texture3D : Texture
	{
		internal Texture3D(string name)
		{
			Name = name;
		}
	}

	public class SpriteBatch
	{
		public SpriteBatch(GraphicsDevice graphicsDevice)
		{
		}
	}

	public class Effect
	{
		public Effect(GraphicsDevice graphicsDevice)
		{
			GraphicsDevice = graphicsDevice;
			Parameters = new EffectParameterCollection();
			Techniques = new EffectTechniqueCollection(this);
		}

		public GraphicsDevice GraphicsDevice { get; private set; }
		public EffectParameterCollection Parameters { get; private set; }
		public EffectTechniqueCollection Techniques { get; private set; }
		public EffectTechnique CurrentTechnique { get; set; }

		public void Begin()
		{
		}

		public void End()
		{
		}
	}

	public class BasicEffect : Effect
	{
		public BasicEffect(GraphicsDevice graphicsDevice)
			: base(graphicsDevice)
		{
			DiffuseColor = new Vector3(1, 1, 1);
			SpecularColor = new Vector3(1, 1, 1);
			SpecularPower = 16;
		}

		public Vector3 DiffuseColor { get; set; }
		public Vector3 AmbientLightColor { get; set; }
		public Vector3 SpecularColor { get; set; }
		public Vector3 EmissiveColor { get; set; }
		public float SpecularPower { get; set; }
	}

	// Any name is a parameter: it is made the first time it is asked for.
	public class EffectParameterCollection
	{
		Dictionary<string, EffectParameter> parameters = new Dictionary<string, EffectParameter>();

		/// <summary>
		/// In XNA an unknown name gives null, so the stub never fails where XNA would.
		/// </summary>
		public EffectParameter this[string name]
		{
			get
			{
				EffectParameter parameter;
				if (!parameters.TryGetValue(name, out parameter))
				{
					parameter = new EffectParameter();
					parameters.Add(name, parameter);
				}
				return parameter;
			}
		}
	}

	public class EffectParameter
	{
		internal object Value;

		internal EffectParameter()
		{
		}

		public void SetValue(Matrix value)
		{
			Value = value;
		}

		public void SetValue(Matrix[] value)
		{
			Value = value;
		}

		public void SetValue(Vector4 value)
		{
			Value = value;
		}

		public void SetValue(float value)
		{
			Value = value;
		}

		public void SetValue(Texture value)
		{
			Value = value;
		}
	}

	// Any name is a technique with one pass: it is made the first time it is asked for.
	public class EffectTechniqueCollection
	{
		Effect effect;
		Dictionary<string, EffectTechnique> techniques = new Dictionary<string, EffectTechnique>();

		internal EffectTechniqueCollection(Effect effect)
		{
			this.effect = effect;
		}

		/// <summary>
		/// In XNA an unknown technique name gives null; here every name gives a technique.
		/// </summary>
		public EffectTechnique this[string name]
		{
			get
			{
				EffectTechnique technique;
				if (!techniques.TryGetValue(name, out technique))
				{
					technique = new EffectTechnique(effect, name);
					techniques.Add(name, technique);
				}
				return technique;
			}
		}
	}

	public class EffectTechnique
	{
		internal EffectTechnique(Effect effect, string name)
		{
			Name = name;
			Passes = new EffectPass[] { new EffectPass(effect) };
		}

		public string Name { get; private set; }
		public IEnumerable<EffectPass> Passes { get; private set; }
	}

	public class EffectPass
	{
		Effect effect;

		internal EffectPass(Effect effect)
		{
			this.effect = effect;
		}

		// The device's draws that follow use this pass's effect.
		public void Begin()
		{
			effect.GraphicsDevice.CurrentEffect = effect;
		}

		public void End()
		{
		}
	}

	public class Model
	{
		public Model()
		{
			Meshes = new List<ModelMesh>();
		}

		public List<ModelMesh> Meshes { get; private set; }
		public object Tag { get; set; }
	}

	public class ModelMesh
	{
		public ModelMesh()
		{
			MeshParts = new List<ModelMeshPart>();
		}

		public List<ModelMeshPart> MeshParts { get; private set; }
		public IndexBuffer IndexBuffer { get; set; }
		public VertexBuffer VertexBuffer { get; set; }
	}

	public class ModelMeshPart
	{
		public int PrimitiveCount { get; set; }
		public VertexDeclaration VertexDeclaration { get; set; }
		public int StreamOffset { get; set; }
		public int VertexStride { get; set; }
		public int BaseVertex { get; set; }
		public int NumVertices { get; set; }
		public int StartIndex { get; set; }
		public Effect Effect { get; set; }
	}

	public class PreparingDeviceSettingsEventArgs : EventArgs
	{
		public PreparingDeviceSettingsEventArgs(GraphicsDeviceInformation graphicsDeviceInformation)
		{
			GraphicsDeviceInformation = graphicsDeviceInformation;
		}

		public GraphicsDeviceInformation GraphicsDeviceInformation { get; private set; }
	}

	public class GraphicsDeviceInformation
	{
		public GraphicsAdapter Adapter { get; set; }
		public PresentationParameters PresentationParameters { get; set; }
	}

	public class PresentationParameters
	{
		public MultiSampleType MultiSampleType { get; set; }
		public int MultiSampleQuality { get; set; }
	}

	public class DisplayMode
	{
		public SurfaceFormat Format { get { return SurfaceFormat.Color; } }
	}

	public class GraphicsAdapter
	{
		static GraphicsAdapter defaultAdapter = new GraphicsAdapter();

		GraphicsAdapter()
		{
			CurrentDisplayMode = new DisplayMode();
		}

		public static GraphicsAdapter DefaultAdapter { get { return defaultAdapter; } }
		public DisplayMode CurrentDisplayMode { get; private set; }

		/// <summary>
		/// Always reports support with one quality level, whatever type or format is asked for,
		/// while XNA asks the adapter.
		/// </summary>
		public bool CheckDeviceMultiSampleType(DeviceType deviceType, SurfaceFormat surfaceFormat, bool isFullScreen, MultiSampleType sampleType, out int qualityLevels)
		{
			qualityLevels = 1;
			return true;
		}
	}
}
