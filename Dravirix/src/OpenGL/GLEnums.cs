/*
 * Typed enums keep each kind of GL token apart, so a value of one enum cannot go where another
 * kind is expected without an explicit cast. They hold no state and run no code, but a wrong
 * number here reaches the driver as a wrong token.
 */
using System;

namespace Dravirix.OpenGL
{
	/// <summary>
	/// The GL tokens the bindings and the controls pass to opengl32. Each value is the standard
	/// OpenGL constant; only the members the code uses are listed.
	/// </summary>
	[Flags]
	public enum AttribMask : uint
	{
		/// <summary>
		/// Marked [Flags], so these bits can be OR-ed into one mask; for example, PolygonBit |
		/// EnableBit gives 0x2008.
		/// </summary>
		PolygonBit = 0x00000008,
		EnableBit = 0x00002000,
		EvalBit = 0x00010000,
		ListBit = 0x00020000,
	}

	/// <summary>
	/// Only these primitive modes are named, and the values between them are skipped; drawing any
	/// other primitive needs a new member.
	/// </summary>
	public enum BeginMode : int
	{
		Lines = 0x0001,
		LineLoop = 0x0002,
		Triangles = 0x0004,
		TriangleFan = 0x0006,
		Quads = 0x0007,
		QuadStrip = 0x0008,
	}

	public enum BlendingFactorSrc : int
	{
		SrcAlpha = 0x0302,
	}

	public enum BlendingFactorDest : int
	{
		OneMinusSrcAlpha = 0x0303,
	}

	public enum EnableCap : int
	{
		LineStipple = 0x0B24,
		DepthTest = 0x0B71,
		Normalize = 0x0BA1,
		Blend = 0x0BE2,
		ScissorTest = 0x0C11,
		AutoNormal = 0x0D80,
		Map2TextureCoord2 = 0x0DB4,
		Map2Vertex3 = 0x0DB7,
		Texture2D = 0x0DE1,
	}

	public enum FogParameter : int
	{
		FogMode = 0x0B65,
		FogColor = 0x0B66,
	}

	public enum GetPName : int
	{
		LineWidth = 0x0B21,
		MatrixMode = 0x0BA0,
		Viewport = 0x0BA2,
		ModelviewMatrix = 0x0BA6,
		ProjectionMatrix = 0x0BA7,
		ColorClearValue = 0x0C22,
		RenderMode = 0x0C40,
	}

	public enum MatrixMode : int
	{
		Modelview = 0x1700,
		Projection = 0x1701,
	}

	public enum PixelFormat : int
	{
		DepthComponent = 0x1902,
		Bgra = 0x80E1,
	}

	public enum PixelInternalFormat : int
	{
		Rgba = 0x1908,
	}

	public enum PixelType : int
	{
		UnsignedByte = 0x1401,
		Float = 0x1406,
	}

	public enum RenderingMode : int
	{
		Render = 0x1C00,
		Select = 0x1C02,
	}

	public enum StringName : int
	{
		Vendor = 0x1F00,
		Renderer = 0x1F01,
		Version = 0x1F02,
	}

	public enum TextureParameterName : int
	{
		TextureMagFilter = 0x2800,
		TextureMinFilter = 0x2801,
	}

	public enum TextureTarget : int
	{
		Texture2D = 0x0DE1,
	}

	/// <summary>
	/// TextureMinFilter.Linear and TextureMagFilter.Linear share the value 0x2601, and
	/// EnableCap.Texture2D equals TextureTarget.Texture2D; the separate types only keep the
	/// parameter kinds apart.
	/// </summary>
	public enum TextureMinFilter : int
	{
		Linear = 0x2601,
	}

	public enum TextureMagFilter : int
	{
		Linear = 0x2601,
	}

	/// <summary>
	/// These are the same values as the two Map2 members of EnableCap: this type names the
	/// evaluator map, and EnableCap names the capability to switch on.
	/// </summary>
	public enum MapTarget : int
	{
		Map2TextureCoord2 = 0x0DB4,
		Map2Vertex3 = 0x0DB7,
	}

	public enum MaterialFace : int
	{
		FrontAndBack = 0x0408,
	}

	public enum PolygonMode : int
	{
		Line = 0x1B01,
	}

	/// <summary>
	/// MeshMode2.Line has the same value as PolygonMode.Line.
	/// </summary>
	public enum MeshMode2 : int
	{
		Line = 0x1B01,
		Fill = 0x1B02,
	}

	/// <summary>
	/// Token types that appear only in signatures of the bindings; no member is used.
	/// </summary>
	public enum AlphaFunction : int { }
	/// <summary>
	/// An enum with no members still has the default 0 as a value, and any other token must be cast
	/// from an int.
	/// </summary>
	public enum BufferTarget : int { }
	public enum BufferUsageHint : int { }
	public enum ColorPointerType : int { }
	public enum DepthFunction : int { }
	public enum FogMode : int { }
	public enum HintMode : int { }
	public enum HintTarget : int { }
	public enum LightName : int { }
	public enum LightParameter : int { }
	public enum ListNameType : int { }
	public enum MeshMode1 : int { }
	public enum QueryTarget : int { }
	public enum ShadingModel : int { }
	public enum TextureEnvParameter : int { }
	public enum TextureEnvTarget : int { }
	public enum TextureUnit : int { }
	public enum VertexAttribPointerType : int { }
	public enum VertexPointerType : int { }
}
