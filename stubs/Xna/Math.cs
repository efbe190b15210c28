// Stand-in for XNA Framework 3.1 (Microsoft.Xna.Framework): vectors, matrices and colours; the matrix math is System.Numerics'.
using System;
using System.Numerics;

namespace Microsoft.Xna.Framework
{
	public struct Vector2
	{
		public float X;
		public float Y;

		public Vector2(float x, float y)
		{
			X = x;
			Y = y;
		}

		public static Vector2 Zero { get { return new Vector2(0, 0); } }
	}

	public struct Vector3
	{
		public float X;
		public float Y;
		public float Z;

		public Vector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public static Vector3 Up { get { return new Vector3(0, 1, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
		}

		public static Vector3 operator *(Vector3 v, float scale)
		{
			return new Vector3(v.X * scale, v.Y * scale, v.Z * scale);
		}

		internal System.Numerics.Vector3 ToNumerics()
		{
			return new System.Numerics.Vector3(X, Y, Z);
		}
	}

	public struct Vector4
	{
		public float X;
		public float Y;
		public float Z;
		public float W;

		public Vector4(float x, float y, float z, float w)
		{
			X = x;
			Y = y;
			Z = z;
			W = w;
		}
	}

	// XNA and System.Numerics share the row-vector, right-handed convention, so the fields map one to one.
	public struct Matrix
	{
		public float M11, M12, M13, M14;
		public float M21, M22, M23, M24;
		public float M31, M32, M33, M34;
		public float M41, M42, M43, M44;

		internal Matrix(Matrix4x4 m)
		{
			M11 = m.M11; M12 = m.M12; M13 = m.M13; M14 = m.M14;
			M21 = m.M21; M22 = m.M22; M23 = m.M23; M24 = m.M24;
			M31 = m.M31; M32 = m.M32; M33 = m.M33; M34 = m.M34;
			M41 = m.M41; M42 = m.M42; M43 = m.M43; M44 = m.M44;
		}

		internal Matrix4x4 ToNumerics()
		{
			return new Matrix4x4(M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44);
		}

		public static Matrix Identity { get { return new Matrix(Matrix4x4.Identity); } }

		public static Matrix operator *(Matrix a, Matrix b)
		{
			return new Matrix(a.ToNumerics() * b.ToNumerics());
		}

		public static Matrix Invert(Matrix matrix)
		{
			Matrix4x4 inverse;
			Matrix4x4.Invert(matrix.ToNumerics(), out inverse);
			return new Matrix(inverse);
		}

		public static Matrix CreateLookAt(Vector3 eye, Vector3 target, Vector3 up)
		{
			return new Matrix(Matrix4x4.CreateLookAt(eye.ToNumerics(), target.ToNumerics(), up.ToNumerics()));
		}

		public static Matrix CreatePerspectiveFieldOfView(float fieldOfView, float aspectRatio, float nearPlaneDistance, float farPlaneDistance)
		{
			return new Matrix(Matrix4x4.CreatePerspectiveFieldOfView(fieldOfView, aspectRatio, nearPlaneDistance, farPlaneDistance));
		}

		public static Matrix CreateScale(Vector3 scale)
		{
			return new Matrix(Matrix4x4.CreateScale(scale.ToNumerics()));
		}

		public static Matrix CreateRotationX(float radians)
		{
			return new Matrix(Matrix4x4.CreateRotationX(radians));
		}

		public static Matrix CreateRotationY(float radians)
		{
			return new Matrix(Matrix4x4.CreateRotationY(radians));
		}

		public static Matrix CreateRotationZ(float radians)
		{
			return new Matrix(Matrix4x4.CreateRotationZ(radians));
		}

		public static Matrix CreateTranslation(Vector3 position)
		{
			return new Matrix(Matrix4x4.CreateTranslation(position.ToNumerics()));
		}
	}

	public static class MathHelper
	{
		public static float ToRadians(float degrees)
		{
			return degrees * (MathF.PI / 180f);
		}

		public static float ToDegrees(float radians)
		{
			return radians * (180f / MathF.PI);
		}

		public static float Clamp(float value, float min, float max)
		{
			return Math.Min(Math.Max(value, min), max);
		}
	}

	public struct Color
	{
		public byte R;
		public byte G;
		public byte B;
		public byte A;

		public Color(byte r, byte g, byte b, byte a)
		{
			R = r;
			G = g;
			B = b;
			A = a;
		}

		// Components 0..1 become bytes 0..255, rounded.
		public Color(Vector4 color)
		{
			// Components outside 0..1 are not clamped in this stub, unlike XNA, which clamps each
			// component to 0..1 before scaling. Here such a value goes straight into the byte
			// cast.
			R = (byte)MathF.Round(color.X * 255);
			G = (byte)MathF.Round(color.Y * 255);
			B = (byte)MathF.Round(color.Z * 255);
			A = (byte)MathF.Round(color.W * 255);
		}

		public static Color White { get { return new Color(255, 255, 255, 255); } }
		public static Color Gray { get { return new Color(128, 128, 128, 255); } }
		public static Color CornflowerBlue { get { return new Color(100, 149, 237, 255); } }
	}
}
