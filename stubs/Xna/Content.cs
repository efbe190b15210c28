// Stand-in for XNA Framework 3.1 (Microsoft.Xna.Framework.Content): blank art, and data read from XNA's intermediate XML (<asset>.xml).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
	public class ContentLoadException : Exception
	{
		public ContentLoadException(string message)
			: base(message)
		{
		}
	}

	public class ContentManager
	{
		IServiceProvider services;
		Dictionary<string, object> loaded = new Dictionary<string, object>();

		public ContentManager(IServiceProvider serviceProvider)
		{
			services = serviceProvider;
			RootDirectory = "";
		}

		public string RootDirectory { get; set; }

		public T Load<T>(string assetName)
		{
			object asset;
			if (!loaded.TryGetValue(assetName, out asset))
			{
				asset = Make(typeof(T), assetName);
				loaded.Add(assetName, asset);
			}
			return (T)asset;
		}

		object Make(Type type, string assetName)
		{
			string path = Path.Combine(AppContext.BaseDirectory, RootDirectory, assetName + ".xml");
			// Every texture is 1024 by 1024, whatever the asset holds, while XNA gives the size
			// stored in the asset.
			if (type == typeof(Texture2D))
				return new Texture2D(Path.GetFileName(assetName), 1024, 1024);
			if (type == typeof(Texture3D))
				return new Texture3D(Path.GetFileName(assetName));
			if (type == typeof(Effect))
				return new Effect(Device());
			// A model is always one mesh with one single-triangle part and a BasicEffect, whatever
			// the asset. Only its Tag comes from the XML, and without the file the Tag is null,
			// where XNA would throw a ContentLoadException.
			if (type == typeof(Model))
			{
				ModelMeshPart part = new ModelMeshPart();
				part.PrimitiveCount = 1;
				part.NumVertices = 3;
				part.Effect = new BasicEffect(Device());
				ModelMesh mesh = new ModelMesh();
				mesh.MeshParts.Add(part);
				Model model = new Model();
				model.Meshes.Add(mesh);
				model.Tag = File.Exists(path) ? ReadFile(path, null) : null;
				return model;
			}
			if (!File.Exists(path))
				throw new ContentLoadException("no such asset: " + path);
			return ReadFile(path, type);
		}

		GraphicsDevice Device()
		{
			IGraphicsDeviceService service = (IGraphicsDeviceService)services.GetService(typeof(IGraphicsDeviceService));
			return service == null ? null : service.GraphicsDevice;
		}

		// <XnaContent><Asset Type="…">…</Asset></XnaContent>; a null type means the one the Type attribute names.
		static object ReadFile(string path, Type type)
		{
			XElement asset = XDocument.Load(path, LoadOptions.PreserveWhitespace).Root.Element("Asset");
			return Read(asset, type ?? FindType((string)asset.Attribute("Type")));
		}

		static Type FindType(string name)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type type = assembly.GetType(name);
				if (type != null)
					return type;
			}
			// An assembly the program references may not be loaded yet.
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				foreach (AssemblyName reference in assembly.GetReferencedAssemblies())
				{
					Type type = Type.GetType(name + ", " + reference.FullName);
					if (type != null)
						return type;
				}
			}
			throw new ContentLoadException("no such type: " + name);
		}

		static object Read(XElement element, Type type)
		{
			string text = element.Value;
			if (type == typeof(string))
				return text;
			if (type == typeof(int))
				return int.Parse(text, CultureInfo.InvariantCulture);
			if (type == typeof(float))
				return float.Parse(text, CultureInfo.InvariantCulture);
			if (type == typeof(bool))
				return bool.Parse(text);
			if (type == typeof(TimeSpan))
				return XmlConvert.ToTimeSpan(text);
			if (type == typeof(Matrix))
			{
				string[] v = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				float[] f = Array.ConvertAll(v, s => float.Parse(s, CultureInfo.InvariantCulture));
				return new Matrix(new System.Numerics.Matrix4x4(f[0], f[1], f[2], f[3], f[4], f[5], f[6], f[7], f[8], f[9], f[10], f[11], f[12], f[13], f[14], f[15]));
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
			{
				Type[] arguments = type.GetGenericArguments();
				IDictionary dictionary = (IDictionary)Activator.CreateInstance(type);
				foreach (XElement item in element.Elements("Item"))
					dictionary.Add(Read(item.Element("Key"), arguments[0]), Read(item.Element("Value"), arguments[1]));
				return dictionary;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(type);
				foreach (XElement item in element.Elements("Item"))
					list.Add(Read(item, type.GetGenericArguments()[0]));
				return list;
			}
			object value = RuntimeHelpers.GetUninitializedObject(type);
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			foreach (XElement child in element.Elements())
			{
				FieldInfo field = type.GetField(child.Name.LocalName, flags);
				if (field != null)
					field.SetValue(value, Read(child, field.FieldType));
				else
				{
					PropertyInfo property = type.GetProperty(child.Name.LocalName, flags);
					property.SetValue(value, Read(child, property.PropertyType));
				}
			}
			return value;
		}
	}
}
