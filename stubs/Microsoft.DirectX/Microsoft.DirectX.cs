/*
 * Stand-in for Managed DirectX (Microsoft.DirectX and Microsoft.DirectX.Direct3D), a Windows-only
 * renderer that no registry serves. It holds only what 001_JalvaTix's GTWindow calls and draws
 * with System.Drawing: Clear fills a back buffer of the control's client size, DrawUserPrimitives
 * fills each triangle of a list in white after the View and Projection transforms, and Present
 * draws the back buffer onto the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.DirectX
{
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

		internal static Vector3 Subtract(Vector3 a, Vector3 b)
		{
			return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		}

		internal static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
		}

		internal static float Dot(Vector3 a, Vector3 b)
		{
			return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
		}

		internal static Vector3 Normalize(Vector3 v)
		{
			float length = (float)Math.Sqrt(Dot(v, v));
			return new Vector3(v.X / length, v.Y / length, v.Z / length);
		}
	}

	/// <summary>
	/// A 4x4 matrix for row vectors: a point is transformed as (x, y, z, 1) times the matrix.
	/// </summary>
	public struct Matrix
	{
		private float[,] m;

		private Matrix(float[,] m)
		{
			this.m = m;
		}

		public static Matrix operator *(Matrix left, Matrix right)
		{
			float[,] product = new float[4, 4];
			for (int row = 0; row < 4; row++)
				for (int column = 0; column < 4; column++)
					for (int k = 0; k < 4; k++)
						product[row, column] += left.m[row, k] * right.m[k, column];
			return new Matrix(product);
		}

		public static Matrix PerspectiveFovLH(float fieldOfViewY, float aspectRatio, float znearPlane, float zfarPlane)
		{
			float yScale = (float)(1 / Math.Tan(fieldOfViewY / 2));
			float depth = zfarPlane / (zfarPlane - znearPlane);
			return new Matrix(new float[,] {
				{ yScale / aspectRatio, 0, 0, 0 },
				{ 0, yScale, 0, 0 },
				{ 0, 0, depth, 1 },
				{ 0, 0, -znearPlane * depth, 0 } });
		}

		public static Matrix LookAtLH(Vector3 cameraPosition, Vector3 cameraTarget, Vector3 cameraUpVector)
		{
			Vector3 zAxis = Vector3.Normalize(Vector3.Subtract(cameraTarget, cameraPosition));
			Vector3 xAxis = Vector3.Normalize(Vector3.Cross(cameraUpVector, zAxis));
			Vector3 yAxis = Vector3.Cross(zAxis, xAxis);
			return new Matrix(new float[,] {
				{ xAxis.X, yAxis.X, zAxis.X, 0 },
				{ xAxis.Y, yAxis.Y, zAxis.Y, 0 },
				{ xAxis.Z, yAxis.Z, zAxis.Z, 0 },
				{ -Vector3.Dot(xAxis, cameraPosition), -Vector3.Dot(yAxis, cameraPosition), -Vector3.Dot(zAxis, cameraPosition), 1 } });
		}

		/// <summary>
		/// Returns x, y, z and w of the point (x, y, z, 1) times this matrix.
		/// </summary>
		internal float[] Transform(Vector3 v)
		{
			float[] result = new float[4];
			for (int column = 0; column < 4; column++)
				result[column] = v.X * m[0, column] + v.Y * m[1, column] + v.Z * m[2, column] + m[3, column];
			return result;
		}
	}
}

namespace Microsoft.DirectX.Direct3D
{
	public enum SwapEffect { Flip }
	public enum Format { Unknown }
	public enum DeviceType { Hardware }
	public enum CreateFlags { HardwareVertexProcessing }
	public enum ClearFlags { Target }
	public enum PrimitiveType { TriangleList }
	public enum VertexFormats { Position }

	public class PresentParameters
	{
		public bool Windowed;
		public int BackBufferCount;
		public SwapEffect SwapEffect;
		public Format BackBufferFormat;
	}

	public class CustomVertex
	{
		public struct PositionOnly
		{
			public const VertexFormats Format = VertexFormats.Position;
			public Vector3 Position;
		}
	}

	public class Transforms
	{
		public Matrix View;
		public Matrix Projection;
	}

	public class RenderStates
	{
		public bool Lighting;
	}

	public class Device
	{
		private Control renderWindow;
		private Bitmap backBuffer;

		public Transforms Transform = new Transforms();
		public RenderStates RenderState = new RenderStates();
		public VertexFormats VertexFormat;

		public Device(int adapter, DeviceType deviceType, Control renderWindow, CreateFlags behaviorFlags, PresentParameters presentationParameters)
		{
			this.renderWindow = renderWindow;
		}

		public void Clear(ClearFlags flags, Color color, float zdepth, int stencil)
		{
			Size size = renderWindow.ClientSize;
			if (backBuffer == null || backBuffer.Size != size)
				backBuffer = new Bitmap(Math.Max(size.Width, 1), Math.Max(size.Height, 1));
			using (Graphics g = Graphics.FromImage(backBuffer))
				g.Clear(color);
		}

		public void BeginScene()
		{
		}

		public void EndScene()
		{
		}

		/// <summary>
		/// Fills each triangle of a list of CustomVertex.PositionOnly in white: every corner goes
		/// through View then Projection, is divided by w and is mapped onto the back buffer, with
		/// y = 1 at its top edge.
		/// </summary>
		public void DrawUserPrimitives(PrimitiveType primitiveType, int primitiveCount, object vertexStreamZeroData)
		{
			CustomVertex.PositionOnly[] vertices = (CustomVertex.PositionOnly[])vertexStreamZeroData;
			Matrix viewProjection = Transform.View * Transform.Projection;
			using (Graphics g = Graphics.FromImage(backBuffer))
			{
				for (int triangle = 0; triangle < primitiveCount; triangle++)
				{
					PointF[] corners = new PointF[3];
					for (int corner = 0; corner < 3; corner++)
					{
						float[] clip = viewProjection.Transform(vertices[triangle * 3 + corner].Position);
						corners[corner] = new PointF((clip[0] / clip[3] + 1) / 2 * backBuffer.Width, (1 - clip[1] / clip[3]) / 2 * backBuffer.Height);
					}
					g.FillPolygon(Brushes.White, corners);
				}
			}
		}

		public void Present()
		{
			using (Graphics g = renderWindow.CreateGraphics())
				g.DrawImageUnscaled(backBuffer, 0, 0);
		}
	}
}
