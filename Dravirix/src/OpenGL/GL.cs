/*
 * Exposes OpenGL entry points as static overloads of GL, each of which ends in a call on a
 * function held by Delegates after the managed arguments are turned into the raw values or
 * addresses that native code reads. Scalars pass straight through. Arrays and ref arguments are
 * pinned with fixed for the duration of one call. Generic arrays and boxed structs are pinned
 * through GCHandle and, for most calls, freed in a finally block once the native call returns. The
 * vertex, colour and attribute array setters instead store their handles in static fields, because
 * GL reads those addresses during later draw calls; each new pin releases the one it replaces.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Security;
using Dravirix.Math;

namespace Dravirix.OpenGL
{
	public partial class GL
	{
		public static void Accum(AccumOp op, Single value)
		{
			Delegates.glAccum(op, value);
		}
	
		/// <summary>
		/// Selects the texture unit that later BindTexture, TexParameter and TexEnv calls affect.
		/// ClientActiveTexture is the matching selector for client-side texture coordinate array
		/// state.
		/// </summary>
		public static void ActiveTexture(TextureUnit texture)
		{
			Delegates.glActiveTexture(texture);
		}
	
		/// <summary>
		/// The @ prefix lets the keyword ref serve as a parameter name. GL clamps the reference
		/// value to 0–1 and compares each fragment's alpha against it with func while alpha testing
		/// is enabled.
		/// </summary>
		public static void AlphaFunc(AlphaFunction func, Single @ref)
		{
			Delegates.glAlphaFunc(func, @ref);
		}
	
		/// <summary>
		/// Pins both arrays for the call and reinterprets the Int32 names as UInt32 without
		/// converting them, so a name above Int32.MaxValue shows up as negative on the managed
		/// side: 2147483648 reads as -2147483648. residences needs at least n entries. GL fills it
		/// only when it returns false; when every texture is resident the array is left untouched.
		/// A null or empty array gives a null pointer.
		/// </summary>
		public static unsafe bool AreTexturesResident(Int32 n, Int32[] textures, [Out] Boolean[] residences)
		{
			fixed (Int32* textures_ptr = textures)
			fixed (Boolean* residences_ptr = residences)
			{
				return Delegates.glAreTexturesResident(n, (UInt32*)textures_ptr, residences_ptr);
			}
		}
	
		/// <summary>
		/// textures and residences are single variables, so this form fits n = 1, or a textures
		/// reference to the first element of an array that holds n names.
		/// </summary>
		public static unsafe bool AreTexturesResident(Int32 n, ref Int32 textures, out Boolean residences)
		{
			fixed (Int32* textures_ptr = &textures)
			fixed (Boolean* residences_ptr = &residences)
			{
				Boolean retValue = Delegates.glAreTexturesResident(n, (UInt32*)textures_ptr, residences_ptr);
				// Assigns the out parameter from its own pinned address. C# requires an out
				// parameter to be assigned before return and cannot see writes made by native
				// code, so this line both satisfies that rule and keeps the value GL wrote.
				residences = *residences_ptr;
				return retValue;
			}
		}
	
		/// <summary>
		/// The caller owns the memory behind both pointers and must keep it fixed and valid for n
		/// elements until the call returns.
		/// </summary>
		public static unsafe bool AreTexturesResident(Int32 n, Int32* textures, [Out] Boolean* residences)
		{
			return Delegates.glAreTexturesResident(n, (UInt32*)textures, residences);
		}
	
		/// <summary>
		/// Same as the Int32 array form, but the names need no reinterpretation because the element
		/// type already matches the native signature.
		/// </summary>
		public static unsafe bool AreTexturesResident(Int32 n, UInt32[] textures, [Out] Boolean[] residences)
		{
			fixed (UInt32* textures_ptr = textures)
			fixed (Boolean* residences_ptr = residences)
			{
				return Delegates.glAreTexturesResident(n, textures_ptr, residences_ptr);
			}
		}
	
		public static unsafe bool AreTexturesResident(Int32 n, ref UInt32 textures, out Boolean residences)
		{
			fixed (UInt32* textures_ptr = &textures)
			fixed (Boolean* residences_ptr = &residences)
			{
				Boolean retValue = Delegates.glAreTexturesResident(n, textures_ptr, residences_ptr);
				residences = *residences_ptr;
				return retValue;
			}
		}
	
		public static unsafe bool AreTexturesResident(Int32 n, UInt32* textures, [Out] Boolean* residences)
		{
			return Delegates.glAreTexturesResident(n, textures, residences);
		}
	
		/// <summary>
		/// Reads element i from every enabled client array, at the addresses recorded by
		/// VertexPointer, ColorPointer and the attribute pointer setters. This is why those setters
		/// keep their pins alive past their own call.
		/// </summary>
		public static void ArrayElement(Int32 i)
		{
			Delegates.glArrayElement(i);
		}
	
		public static void AttachShader(UInt32 program, UInt32 shader)
		{
			Delegates.glAttachShader(program, shader);
		}
		
		/// <summary>
		/// In the default unchecked context the casts keep the bits, so a name of 5 stays 5 and -1
		/// becomes 4294967295.
		/// </summary>
		public static void AttachShader(int program, int shader)
		{
			Delegates.glAttachShader((uint)program, (uint)shader);
		}
	
		/// <summary>
		/// Must be paired with End. Between the two calls GL accepts only vertex-level calls such
		/// as Vertex, Color, Normal, TexCoord, ArrayElement and CallList, and most state changes
		/// made there raise an error.
		/// </summary>
		public static void Begin(BeginMode mode)
		{
			Delegates.glBegin(mode);
		}
	
		/// <summary>
		/// A query begun on a target stays active until EndQuery is called with the same target;
		/// the id has to name a query object that is not already active.
		/// </summary>
		public static void BeginQuery(QueryTarget target, UInt32 id)
		{
			Delegates.glBeginQuery(target, id);
		}
		
		public static void BeginQuery(QueryTarget target, int id)
		{
			Delegates.glBeginQuery(target, (uint)id);
		}
	
		/// <summary>
		/// The binding takes effect only when the program is next linked, so this call has to come
		/// before linking to influence attribute slots.
		/// </summary>
		public static void BindAttribLocation(UInt32 program, UInt32 index, string name)
		{
			Delegates.glBindAttribLocation(program, index, name);
		}
	
		/// <summary>
		/// The int is cast to UInt32 bit for bit. Binding 0 unbinds the target. While a buffer is
		/// bound to the array buffer target, the IntPtr argument of VertexPointer, ColorPointer and
		/// VertexAttribPointer is taken as a byte offset into that buffer rather than as a client
		/// address.
		/// </summary>
		public static void BindBuffer(BufferTarget target, int buffer)
		{
			Delegates.glBindBuffer(target, (UInt32)buffer);
		}
	
		public static void BindBuffer(BufferTarget target, UInt32 buffer)
		{
			Delegates.glBindBuffer(target, buffer);
		}
	
		/// <summary>
		/// Casts the name bit for bit; binding 0 selects the default texture of the target. The
		/// binding goes to the unit picked by ActiveTexture.
		/// </summary>
		public static void BindTexture(TextureTarget target, int texture)
		{
			Delegates.glBindTexture(target, (UInt32)texture);
		}
		
		public static void BindTexture(TextureTarget target, uint texture)
		{
			Delegates.glBindTexture(target, texture);
		}
	
		/// <summary>
		/// Each row of bitmap holds width bits packed eight to a byte, so a width of 10 needs 2
		/// bytes per row before any row padding from the unpack alignment. After drawing, the
		/// raster position moves by xmove and ymove.
		/// </summary>
		public static unsafe void Bitmap(Int32 width, Int32 height, Single xorig, Single yorig, Single xmove, Single ymove, Byte[] bitmap)
		{
			fixed (Byte* bitmap_ptr = bitmap)
			{
				Delegates.glBitmap(width, height, xorig, yorig, xmove, ymove, bitmap_ptr);
			}
		}
		
		/// <summary>
		/// Pass the first byte of a larger buffer, since GL reads every row of the bitmap starting
		/// at this one reference.
		/// </summary>
		public static unsafe void Bitmap(Int32 width, Int32 height, Single xorig, Single yorig, Single xmove, Single ymove, ref Byte bitmap)
		{
			fixed (Byte* bitmap_ptr = &bitmap)
			{
				Delegates.glBitmap(width, height, xorig, yorig, xmove, ymove, bitmap_ptr);
			}
		}
		
		public static unsafe void Bitmap(Int32 width, Int32 height, Single xorig, Single yorig, Single xmove, Single ymove, Byte* bitmap)
		{
			Delegates.glBitmap(width, height, xorig, yorig, xmove, ymove, bitmap);
		}
	
		public static void BlendColor(Single r, Single g, Single b, Single a)
		{
			Delegates.glBlendColor(r, g, b, a);
		}
		
		/// <summary>
		/// Scales each 0–255 channel into 0–1 by dividing by 255f; for example (255, 128, 0, 255)
		/// becomes (1, about 0.502, 0, 1).
		/// </summary>
		public static void BlendColor(Color color)
		{
			Delegates.glBlendColor(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
		}
	
		public static void BlendEquation(BlendEquationMode mode)
		{
			Delegates.glBlendEquation(mode);
		}
	
		public static void BlendEquationSeparate(BlendEquationMode modeRGB, BlendEquationMode modeAlpha)
		{
			Delegates.glBlendEquationSeparate(modeRGB, modeAlpha);
		}
	
		public static void BlendFunc(BlendingFactorSrc srcfactor, BlendingFactorDest dstfactor)
		{
			Delegates.glBlendFunc(srcfactor, dstfactor);
		}
	
		/// <summary>
		/// Sets separate source and destination factors for the colour channels and for alpha,
		/// unlike BlendFunc, which applies one pair to all four.
		/// </summary>
		public static void BlendFuncSeparate(BlendingFactorSrc srcRGB, BlendingFactorDest dstRGB, BlendingFactorSrc srcAlpha, BlendingFactorDest dstAlpha)
		{
			Delegates.glBlendFuncSeparate(srcRGB, dstRGB, srcAlpha, dstAlpha);
		}
	
		/// <summary>
		/// size counts bytes. Passing IntPtr.Zero as data creates a store of that size without
		/// copying anything into it, which BufferSubData can fill later.
		/// </summary>
		public static void BufferData(BufferTarget target, IntPtr size, IntPtr data, BufferUsageHint usage)
		{
			Delegates.glBufferData(target, size, data, usage);
		}
	
		/// <summary>
		/// size is in bytes, not elements: 100 floats need (IntPtr)(100 * sizeof(float)), which is
		/// 400. GL copies the data into the buffer store during the call, so the pin can be
		/// released as soon as it returns.
		/// </summary>
		public static void BufferData<T>(BufferTarget target, IntPtr size, [In, Out] T[] data, BufferUsageHint usage) where T : struct
		{
			// The pinned handle stops the garbage collector from moving the array while native
			// code reads it. GCHandle.Alloc with Pinned throws ArgumentException when T contains
			// references, since such data cannot be pinned.
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glBufferData(target, size, data_ptr.AddrOfPinnedObject(), usage);
			}
			finally
			{
				// Freeing in finally releases the pin even when the native call throws. Without it
				// the array would stay pinned, and unmovable, for the rest of the process.
				data_ptr.Free();
			}
		}
	
		/// <summary>
		/// A rectangular array is stored contiguously in row-major order, so the pinned address
		/// covers every element: a T[2,3] lays out [0,0], [0,1], [0,2], [1,0], [1,1], [1,2].
		/// </summary>
		public static void BufferData<T>(BufferTarget target, IntPtr size, [In, Out] T[,] data, BufferUsageHint usage) where T : struct
		{
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glBufferData(target, size, data_ptr.AddrOfPinnedObject(), usage);
			}
			finally
			{
				data_ptr.Free();
			}
		}
	
		public static void BufferData<T>(BufferTarget target, IntPtr size, [In, Out] T[,,] data, BufferUsageHint usage) where T : struct
		{
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glBufferData(target, size, data_ptr.AddrOfPinnedObject(), usage);
			}
			finally
			{
				data_ptr.Free();
			}
		}
	
		/// <summary>
		/// GCHandle.Alloc boxes a copy of data, so the address handed to GL belongs to that box
		/// rather than to the caller's variable. size should not exceed the size of T, because the
		/// box holds only one T.
		/// </summary>
		public static void BufferData<T>(BufferTarget target, IntPtr size, [In, Out] ref T data, BufferUsageHint usage) where T : struct
		{
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glBufferData(target, size, data_ptr.AddrOfPinnedObject(), usage);
				// Unboxes the pinned copy back into the caller's variable. For an upload GL only
				// reads, so the value comes back unchanged.
				data = (T)data_ptr.Target;
			}
			finally
			{
				data_ptr.Free();
			}
		}
	
		/// <summary>
		/// offset plus size must lie within the store that BufferData created: with a 400-byte
		/// store, offset 100 and size 300 fit, while offset 100 and size 301 raise a GL error and
		/// change nothing.
		/// </summary>
		public static void BufferSubData(BufferTarget target, IntPtr offset, IntPtr size, IntPtr data)
		{
			Delegates.glBufferSubData(target, offset, size, data);
		}
	
		/// <summary>
		/// Same pinning pattern as BufferData with an array. GL copies the bytes during the call,
		/// so the handle is freed straight afterwards.
		/// </summary>
		public static void BufferSubData<T>(BufferTarget target, IntPtr offset, IntPtr size, [In, Out] T[] data) where T : struct
		{
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glBufferSubData(target, offset, size, data_ptr.AddrOfPinnedObject());
			}
			finally
			{
				data_ptr.Free();
			}
		}
	
		public static void BufferSubData<T>(BufferTarget target, IntPtr offset, IntPtr size, [In, Out] T[,] data) where T : struct
		{
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glBufferSubData(target, offset, size, data_ptr.AddrOfPinnedObject());
			}
			finally
			{
				data_ptr.Free();
			}
		}
	
		public static void BufferSubData<T>(BufferTarget target, IntPtr offset, IntPtr size, [In, Out] T[,,] data) where T : struct
		{
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glBufferSubData(target, offset, size, data_ptr.AddrOfPinnedObject());
			}
			finally
			{
				data_ptr.Free();
			}
		}
	
		/// <summary>
		/// The boxed copy is what GL reads from. Copying it back at the end leaves the caller's
		/// value as it was.
		/// </summary>
		public static void BufferSubData<T>(BufferTarget target, IntPtr offset, IntPtr size, [In, Out] ref T data) where T : struct
		{
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glBufferSubData(target, offset, size, data_ptr.AddrOfPinnedObject());
				data = (T)data_ptr.Target;
			}
			finally
			{
				data_ptr.Free();
			}
		}
	
		public static void CallList(UInt32 list)
		{
			Delegates.glCallList(list);
		}
		
		/// <summary>
		/// The int is cast to UInt32 bit for bit before the display list named by it is executed.
		/// </summary>
		public static void CallList(int list)
		{
			Delegates.glCallList((uint)list);
		}
	
		/// <summary>
		/// Executes n lists whose names GL reads from lists in the element type given by type. Each
		/// name is offset by the value last set with ListBase: after ListBase(1000), the bytes 65
		/// and 66 run lists 1065 and 1066.
		/// </summary>
		public static void CallLists(Int32 n, ListNameType type, IntPtr lists)
		{
			Delegates.glCallLists(n, type, lists);
		}
	
		public static void CallLists<T>(Int32 n, ListNameType type, [In, Out] T[] lists) where T : struct
		{
			// GL reads the names only during the call, so the pin is released as soon as the call
			// returns.
			GCHandle lists_ptr = GCHandle.Alloc(lists, GCHandleType.Pinned);
			try
			{
				Delegates.glCallLists(n, type, lists_ptr.AddrOfPinnedObject());
			}
			finally
			{
				lists_ptr.Free();
			}
		}
	
		public static void CallLists<T>(Int32 n, ListNameType type, [In, Out] T[,] lists) where T : struct
		{
			GCHandle lists_ptr = GCHandle.Alloc(lists, GCHandleType.Pinned);
			try
			{
				Delegates.glCallLists(n, type, lists_ptr.AddrOfPinnedObject());
			}
			finally
			{
				lists_ptr.Free();
			}
		}
	
		public static void CallLists<T>(Int32 n, ListNameType type, [In, Out] T[,,] lists) where T : struct
		{
			GCHandle lists_ptr = GCHandle.Alloc(lists, GCHandleType.Pinned);
			try
			{
				Delegates.glCallLists(n, type, lists_ptr.AddrOfPinnedObject());
			}
			finally
			{
				lists_ptr.Free();
			}
		}
	
		/// <summary>
		/// Unlike the other ref T overloads, this one copies nothing back, because GL only reads
		/// list names from the box.
		/// </summary>
		public static void CallLists<T>(Int32 n, ListNameType type, [In, Out] ref T lists) where T : struct
		{
			GCHandle lists_ptr = GCHandle.Alloc(lists, GCHandleType.Pinned);
			try
			{
				Delegates.glCallLists(n, type, lists_ptr.AddrOfPinnedObject());
			}
			finally
			{
				lists_ptr.Free();
			}
		}
	
		/// <summary>
		/// Clears every buffer whose flag is set in mask, using the values set by ClearColor,
		/// ClearDepth, ClearStencil, ClearAccum and ClearIndex; combine the flags with | to clear
		/// several buffers in one call.
		/// </summary>
		public static void Clear(ClearBufferMask mask)
		{
			Delegates.glClear(mask);
		}
	
		public static void ClearAccum(Single red, Single green, Single blue, Single alpha)
		{
			Delegates.glClearAccum(red, green, blue, alpha);
		}
	
		public static void ClearColor(Single r, Single g, Single b, Single a)
		{
			Delegates.glClearColor(r, g, b, a);
		}
		
		/// <summary>
		/// Uses the same 0–255 to 0–1 scaling as BlendColor(Color); an opaque mid-grey of (128,
		/// 128, 128, 255) clears to about (0.502, 0.502, 0.502, 1).
		/// </summary>
		public static void ClearColor(Color color)
		{
			Delegates.glClearColor(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
		}
	
		/// <summary>
		/// GL clamps depth to 0–1; 1 clears to the far plane, which suits a Less depth test.
		/// </summary>
		public static void ClearDepth(Double depth)
		{
			Delegates.glClearDepth(depth);
		}
	
		public static void ClearIndex(Single c)
		{
			Delegates.glClearIndex(c);
		}
	
		public static void ClearStencil(Int32 s)
		{
			Delegates.glClearStencil(s);
		}
	
		/// <summary>
		/// Picks the texture unit whose client-side coordinate array later array setup and drawing
		/// use, as distinct from the server-side unit chosen by ActiveTexture.
		/// </summary>
		public static void ClientActiveTexture(TextureUnit texture)
		{
			Delegates.glClientActiveTexture(texture);
		}
	
		/// <summary>
		/// equation holds four doubles a, b, c, d. GL transforms them by the inverse of the
		/// modelview matrix in effect at the moment of this call, so the current matrix at call
		/// time decides where the plane lies.
		/// </summary>
		public static unsafe void ClipPlane(ClipPlaneName plane, Double[] equation)
		{
			fixed (Double* equation_ptr = equation)
			{
				Delegates.glClipPlane(plane, equation_ptr);
			}
		}
		
		public static unsafe void ClipPlane(ClipPlaneName plane, ref Double equation)
		{
			fixed (Double* equation_ptr = &equation)
			{
				Delegates.glClipPlane(plane, equation_ptr);
			}
		}
		
		public static unsafe void ClipPlane(ClipPlaneName plane, Double* equation)
		{
			Delegates.glClipPlane(plane, equation);
		}
	
		/// <summary>
		/// Integer colour components are mapped to fractions of their type's range: SByte 127 gives
		/// 1.0, and Byte 255 and UInt16 65535 each give 1.0. Single and Double values are used as
		/// given.
		/// </summary>
		public static void Color3(SByte r, SByte g, SByte b)
		{
			Delegates.glColor3b(r, g, b);
		}
	
		public static void Color3(Int16 r, Int16 g, Int16 b)
		{
			Delegates.glColor3s(r, g, b);
		}
	
		public static void Color3(Int32 r, Int32 g, Int32 b)
		{
			Delegates.glColor3i(r, g, b);
		}
	
		public static void Color3(Single r, Single g, Single b)
		{
			Delegates.glColor3f(r, g, b);
		}
	
		public static void Color3(Double r, Double g, Double b)
		{
			Delegates.glColor3d(r, g, b);
		}
	
		public static void Color3(Byte r, Byte g, Byte b)
		{
			Delegates.glColor3ub(r, g, b);
		}
	
		public static void Color3(UInt16 r, UInt16 g, UInt16 b)
		{
			Delegates.glColor3us(r, g, b);
		}
	
		public static void Color3(UInt32 r, UInt32 g, UInt32 b)
		{
			Delegates.glColor3ui(r, g, b);
		}
	
		/// <summary>
		/// Reads three components starting at v; the caller keeps that memory valid for the call.
		/// </summary>
		public static unsafe void Color3(SByte* v)
		{
			Delegates.glColor3bv(v);
		}
		
		public static unsafe void Color3(SByte[] v)
		{
			fixed (SByte* v_ptr = v)
			{
				Delegates.glColor3bv(v_ptr);
			}
		}
		
		/// <summary>
		/// GL reads three components starting at this reference, so pass the first of three
		/// contiguous elements, such as ref rgb[0].
		/// </summary>
		public static unsafe void Color3(ref SByte v)
		{
			fixed (SByte* v_ptr = &v)
			{
				Delegates.glColor3bv(v_ptr);
			}
		}
	
		public static unsafe void Color3(Int16* v)
		{
			Delegates.glColor3sv(v);
		}
		
		public static unsafe void Color3(Int16[] v)
		{
			fixed (Int16* v_ptr = v)
			{
				Delegates.glColor3sv(v_ptr);
			}
		}
		
		public static unsafe void Color3(ref Int16 v)
		{
			fixed (Int16* v_ptr = &v)
			{
				Delegates.glColor3sv(v_ptr);
			}
		}
	
		public static unsafe void Color3(Int32* v)
		{
			Delegates.glColor3iv(v);
		}
		
		public static unsafe void Color3(Int32[] v)
		{
			fixed (Int32* v_ptr = v)
			{
				Delegates.glColor3iv(v_ptr);
			}
		}
		
		public static unsafe void Color3(ref Int32 v)
		{
			fixed (Int32* v_ptr = &v)
			{
				Delegates.glColor3iv(v_ptr);
			}
		}
	
		public static unsafe void Color3(Single* v)
		{
			Delegates.glColor3fv(v);
		}
		
		public static unsafe void Color3(Single[] v)
		{
			fixed (Single* v_ptr = v)
			{
				Delegates.glColor3fv(v_ptr);
			}
		}
		
		public static unsafe void Color3(ref Single v)
		{
			fixed (Single* v_ptr = &v)
			{
				Delegates.glColor3fv(v_ptr);
			}
		}
	
		public static unsafe void Color3(Double* v)
		{
			Delegates.glColor3dv(v);
		}
		
		public static unsafe void Color3(Double[] v)
		{
			fixed (Double* v_ptr = v)
			{
				Delegates.glColor3dv(v_ptr);
			}
		}
		
		public static unsafe void Color3(ref Double v)
		{
			fixed (Double* v_ptr = &v)
			{
				Delegates.glColor3dv(v_ptr);
			}
		}
	
		/// <summary>
		/// The Byte forms read three unsigned bytes, which map to 0–1 by dividing by 255: (255,
		/// 128, 0) becomes (1, about 0.502, 0).
		/// </summary>
		public static unsafe void Color3(Byte* v)
		{
			Delegates.glColor3ubv(v);
		}
		
		public static unsafe void Color3(Byte[] v)
		{
			fixed (Byte* v_ptr = v)
			{
				Delegates.glColor3ubv(v_ptr);
			}
		}
		
		public static unsafe void Color3(ref Byte v)
		{
			fixed (Byte* v_ptr = &v)
			{
				Delegates.glColor3ubv(v_ptr);
			}
		}
	
		public static unsafe void Color3(UInt16* v)
		{
			Delegates.glColor3usv(v);
		}
		
		public static unsafe void Color3(UInt16[] v)
		{
			fixed (UInt16* v_ptr = v)
			{
				Delegates.glColor3usv(v_ptr);
			}
		}
		
		public static unsafe void Color3(ref UInt16 v)
		{
			fixed (UInt16* v_ptr = &v)
			{
				Delegates.glColor3usv(v_ptr);
			}
		}
	
		public static unsafe void Color3(UInt32* v)
		{
			Delegates.glColor3uiv(v);
		}
		
		public static unsafe void Color3(UInt32[] v)
		{
			fixed (UInt32* v_ptr = v)
			{
				Delegates.glColor3uiv(v_ptr);
			}
		}
		
		public static unsafe void Color3(ref UInt32 v)
		{
			fixed (UInt32* v_ptr = &v)
			{
				Delegates.glColor3uiv(v_ptr);
			}
		}
		
		/// <summary>
		/// Goes through the double entry point and sends only R, G and B. Three-component colour
		/// calls set the current alpha to 1.0, so Color.A is ignored even when it is 0.
		/// </summary>
		public static void Color3(Color color)
		{
			Delegates.glColor3d(color.R / 255d, color.G / 255d, color.B / 255d);
		}

		/// <summary>
		/// Same component mapping as Color3, with a fourth alpha component that GL sets as given
		/// instead of forcing it to 1.
		/// </summary>
		public static void Color4(SByte r, SByte g, SByte b, SByte a)
		{
			Delegates.glColor4b(r, g, b, a);
		}
	
		public static void Color4(Int16 r, Int16 g, Int16 b, Int16 a)
		{
			Delegates.glColor4s(r, g, b, a);
		}
	
		public static void Color4(Int32 r, Int32 g, Int32 b, Int32 a)
		{
			Delegates.glColor4i(r, g, b, a);
		}
	
		public static void Color4(Single r, Single g, Single b, Single a)
		{
			Delegates.glColor4f(r, g, b, a);
		}
	
		public static void Color4(Double r, Double g, Double b, Double a)
		{
			Delegates.glColor4d(r, g, b, a);
		}
	
		public static void Color4(Byte r, Byte g, Byte b, Byte a)
		{
			Delegates.glColor4ub(r, g, b, a);
		}
	
		public static void Color4(UInt16 r, UInt16 g, UInt16 b, UInt16 a)
		{
			Delegates.glColor4us(r, g, b, a);
		}
	
		public static void Color4(UInt32 r, UInt32 g, UInt32 b, UInt32 a)
		{
			Delegates.glColor4ui(r, g, b, a);
		}
	
		public static unsafe void Color4(SByte* v)
		{
			Delegates.glColor4bv(v);
		}
		
		public static unsafe void Color4(SByte[] v)
		{
			fixed (SByte* v_ptr = v)
			{
				Delegates.glColor4bv(v_ptr);
			}
		}
		
		/// <summary>
		/// GL reads four components starting at this reference, so it should be the first of four
		/// contiguous values, such as ref rgba[0].
		/// </summary>
		public static unsafe void Color4(ref SByte v)
		{
			fixed (SByte* v_ptr = &v)
			{
				Delegates.glColor4bv(v_ptr);
			}
		}
	
		public static unsafe void Color4(Int16* v)
		{
			Delegates.glColor4sv(v);
		}
		
		public static unsafe void Color4(Int16[] v)
		{
			fixed (Int16* v_ptr = v)
			{
				Delegates.glColor4sv(v_ptr);
			}
		}
		
		public static unsafe void Color4(ref Int16 v)
		{
			fixed (Int16* v_ptr = &v)
			{
				Delegates.glColor4sv(v_ptr);
			}
		}
	
		public static unsafe void Color4(Int32* v)
		{
			Delegates.glColor4iv(v);
		}
		
		public static unsafe void Color4(Int32[] v)
		{
			fixed (Int32* v_ptr = v)
			{
				Delegates.glColor4iv(v_ptr);
			}
		}
		
		public static unsafe void Color4(ref Int32 v)
		{
			fixed (Int32* v_ptr = &v)
			{
				Delegates.glColor4iv(v_ptr);
			}
		}
	
		public static unsafe void Color4(Single* v)
		{
			Delegates.glColor4fv(v);
		}
		
		public static unsafe void Color4(Single[] v)
		{
			fixed (Single* v_ptr = v)
			{
				Delegates.glColor4fv(v_ptr);
			}
		}
		
		public static unsafe void Color4(ref Single v)
		{
			fixed (Single* v_ptr = &v)
			{
				Delegates.glColor4fv(v_ptr);
			}
		}
	
		public static unsafe void Color4(Double* v)
		{
			Delegates.glColor4dv(v);
		}
		
		public static unsafe void Color4(Double[] v)
		{
			fixed (Double* v_ptr = v)
			{
				Delegates.glColor4dv(v_ptr);
			}
		}
		
		public static unsafe void Color4(ref Double v)
		{
			fixed (Double* v_ptr = &v)
			{
				Delegates.glColor4dv(v_ptr);
			}
		}
	
		public static unsafe void Color4(Byte* v)
		{
			Delegates.glColor4ubv(v);
		}
		
		public static unsafe void Color4(Byte[] v)
		{
			fixed (Byte* v_ptr = v)
			{
				Delegates.glColor4ubv(v_ptr);
			}
		}
		
		public static unsafe void Color4(ref Byte v)
		{
			fixed (Byte* v_ptr = &v)
			{
				Delegates.glColor4ubv(v_ptr);
			}
		}
	
		public static unsafe void Color4(UInt16* v)
		{
			Delegates.glColor4usv(v);
		}
		
		public static unsafe void Color4(UInt16[] v)
		{
			fixed (UInt16* v_ptr = v)
			{
				Delegates.glColor4usv(v_ptr);
			}
		}
		
		public static unsafe void Color4(ref UInt16 v)
		{
			fixed (UInt16* v_ptr = &v)
			{
				Delegates.glColor4usv(v_ptr);
			}
		}
	
		public static unsafe void Color4(UInt32* v)
		{
			Delegates.glColor4uiv(v);
		}
		
		public static unsafe void Color4(UInt32[] v)
		{
			fixed (UInt32* v_ptr = v)
			{
				Delegates.glColor4uiv(v_ptr);
			}
		}
		
		public static unsafe void Color4(ref UInt32 v)
		{
			fixed (UInt32* v_ptr = &v)
			{
				Delegates.glColor4uiv(v_ptr);
			}
		}
		
		/// <summary>
		/// Divides all four channels by 255d, so a Color with A = 128 gives an alpha of about
		/// 0.502, unlike Color3(Color), which drops alpha.
		/// </summary>
		public static void Color4(Color color)
		{
			Delegates.glColor4d(color.R / 255d, color.G / 255d, color.B / 255d, color.A / 255d);
		}

		/// <summary>
		/// A false channel stops writes to that channel of the colour buffer; Clear honours the
		/// mask too, so a masked channel survives a clear.
		/// </summary>
		public static void ColorMask(Boolean red, Boolean green, Boolean blue, Boolean alpha)
		{
			Delegates.glColorMask(red, green, blue, alpha);
		}
	
		/// <summary>
		/// Has an effect only while colour material tracking is enabled; the current colour then
		/// drives the material parameter named by mode on the chosen face.
		/// </summary>
		public static void ColorMaterial(MaterialFace face, ColorMaterialParameter mode)
		{
			Delegates.glColorMaterial(face, mode);
		}
	
		/// <summary>
		/// With an array buffer bound, pointer is a byte offset into that buffer; otherwise it is a
		/// client address that must stay valid until drawing from the array is finished.
		/// </summary>
		public static void ColorPointer(Int32 size, ColorPointerType type, Int32 stride, IntPtr pointer)
		{
			Delegates.glColorPointer(size, type, stride, pointer);
		}
	
		/// <summary>
		/// GL records the address and reads it during later draws, so the pin has to outlive this
		/// call. That is why the handle is handed to KeepColorPointer instead of being freed.
		/// </summary>
		public static void ColorPointer<T>(Int32 size, ColorPointerType type, Int32 stride, [In, Out] T[] pointer)
		{
			GCHandle pointer_ptr = GCHandle.Alloc(pointer, GCHandleType.Pinned);
			try
			{
				Delegates.glColorPointer(size, type, stride, pointer_ptr.AddrOfPinnedObject());
			}
			finally
			{
				// Keeps the new handle and releases the previous one. After colours are set from
				// array A and drawn, a call for array B frees A's pin, so A may move only once GL
				// no longer points at it.
				KeepColorPointer(pointer_ptr);
			}
		}
	
		public static void ColorPointer<T>(Int32 size, ColorPointerType type, Int32 stride, [In, Out] T[,] pointer)
		{
			GCHandle pointer_ptr = GCHandle.Alloc(pointer, GCHandleType.Pinned);
			try
			{
				Delegates.glColorPointer(size, type, stride, pointer_ptr.AddrOfPinnedObject());
			}
			finally
			{
				KeepColorPointer(pointer_ptr);
			}
		}
	
		public static void ColorPointer<T>(Int32 size, ColorPointerType type, Int32 stride, [In, Out] T[,,] pointer)
		{
			GCHandle pointer_ptr = GCHandle.Alloc(pointer, GCHandleType.Pinned);
			try
			{
				Delegates.glColorPointer(size, type, stride, pointer_ptr.AddrOfPinnedObject());
			}
			finally
			{
				KeepColorPointer(pointer_ptr);
			}
		}
	
		/// <summary>
		/// Boxing pattern as in BufferData with ref T. The address handed to native code belongs to
		/// the box, and it stays pinned until another colour array replaces it.
		/// </summary>
		public static void ColorPointer<T>(Int32 size, ColorPointerType type, Int32 stride, [In, Out] ref T pointer)
		{
			GCHandle pointer_ptr = GCHandle.Alloc(pointer, GCHandleType.Pinned);
			try
			{
				Delegates.glColorPointer(size, type, stride, pointer_ptr.AddrOfPinnedObject());
				// Copies the box back into the caller's variable. The kept pin is for the box, so
				// later changes to the caller's variable are not seen by GL.
				pointer = (T)pointer_ptr.Target;
			}
			finally
			{
				KeepColorPointer(pointer_ptr);
			}
		}
	
		// Pin of the colour data last handed to native code, held until it is replaced.
		private static GCHandle colorPointerHandle;
	
		/// <summary>
		/// The new handle is always allocated before the old one is freed. Passing the same array
		/// twice therefore gives two handles to one object for a moment; the old one is freed and
		/// the array stays pinned by the new one.
		/// </summary>
		private static void KeepColorPointer(GCHandle handle)
		{
			// A default GCHandle reports IsAllocated as false, so the first call skips Free and
			// only stores the handle.
			if (colorPointerHandle.IsAllocated)
				colorPointerHandle.Free();
			colorPointerHandle = handle;
		}
	
		/// <summary>
		/// Replaces count entries beginning at start: start 10 and count 5 rewrite entries 10 to 14
		/// and leave the rest of the table as it was.
		/// </summary>
		public static void ColorSubTable(ColorTableTarget target, Int32 start, Int32 count, PixelFormat format, PixelType type, IntPtr data)
		{
			Delegates.glColorSubTable(target, start, count, format, type, data);
		}

		/// <summary>
		/// GL copies the entries during the call, so unlike the colour array setter the pin is
		/// freed straight away.
		/// </summary>
		public static void ColorSubTable<T>(ColorTableTarget target, Int32 start, Int32 count, PixelFormat format, PixelType type, [In, Out] T[] data) where T : struct
		{
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glColorSubTable(target, start, count, format, type, data_ptr.AddrOfPinnedObject());
			}
			finally
			{
				data_ptr.Free();
			}
		}
	
		public static void ColorSubTable<T>(ColorTableTarget target, Int32 start, Int32 count, PixelFormat format, PixelType type, [In, Out] T[,] data) where T : struct
		{
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glColorSubTable(target, start, count, format, type, data_ptr.AddrOfPinnedObject());
			}
			finally
			{
				data_ptr.Free();
			}
		}
	
		public static void ColorSubTable<T>(ColorTableTarget target, Int32 start, Int32 count, PixelFormat format, PixelType type, [In, Out] T[,,] data) where T : struct
		{
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glColorSubTable(target, start, count, format, type, data_ptr.AddrOfPinnedObject());
			}
			finally
			{
				data_ptr.Free();
			}
		}
	
		public static void ColorSubTable<T>(ColorTableTarget target, Int32 start, Int32 count, PixelFormat format, PixelType type, [In, Out] ref T data) where T : struct
		{
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glColorSubTable(target, start, count, format, type, data_ptr.AddrOfPinnedObject());
			}
			finally
			{
				data_ptr.Free();
			}
		}

		/// <summary>
		/// table holds width entries laid out as format and type describe; GL copies them during
		/// the call, which is why the generic overloads free their pins immediately.
		/// </summary>
		public static void ColorTable(ColorTableTarget target, PixelInternalFormat internalformat, Int32 width, PixelFormat format, PixelType type, IntPtr table)
		{
			Delegates.glColorTable(target, internalformat, width, format, type, table);
		}

		public static void ColorTable<T>(ColorTableTarget target, PixelInternalFormat internalformat, Int32 width, PixelFormat format, PixelType type, [In, Out] T[] table) where T : struct
		{
			GCHandle table_ptr = GCHandle.Alloc(table, GCHandleType.Pinned);
			try
			{
				Delegates.glColorTable(target, internalformat, width, format, type, table_ptr.AddrOfPinnedObject());
			}
			finally
			{
				table_ptr.Free();
			}
		}

		public static void ColorTable<T>(ColorTableTarget target, PixelInternalFormat internalformat, Int32 width, PixelFormat format, PixelType type, [In, Out] T[,] table) where T : struct
		{
			GCHandle table_ptr = GCHandle.Alloc(table, GCHandleType.Pinned);
			try
			{
				Delegates.glColorTable(target, internalformat, width, format, type, table_ptr.AddrOfPinnedObject());
			}
			finally
			{
				table_ptr.Free();
			}
		}

		public static void ColorTable<T>(ColorTableTarget target, PixelInternalFormat internalformat, Int32 width, PixelFormat format, PixelType type, [In, Out] T[,,] table) where T : struct
		{
			GCHandle table_ptr = GCHandle.Alloc(table, GCHandleType.Pinned);
			try
			{
				Delegates.glColorTable(target, internalformat, width, format, type, table_ptr.AddrOfPinnedObject());
			}
			finally
			{
				table_ptr.Free();
			}
		}

		public static void ColorTable<T>(ColorTableTarget target, PixelInternalFormat internalformat, Int32 width, PixelFormat format, PixelType type, [In, Out] ref T table) where T : struct
		{
			GCHandle table_ptr = GCHandle.Alloc(table, GCHandleType.Pinned);
			try
			{
				Delegates.glColorTable(target, internalformat, width, format, type, table_ptr.AddrOfPinnedObject());
			}
			finally
			{
				table_ptr.Free();
			}
		}
	
		/// <summary>
		/// The scale and bias parameters take four values, one per RGBA component, so the array or
		/// pointer needs four elements for them.
		/// </summary>
		public static unsafe void ColorTableParameter(ColorTableTarget target, ColorTableParameterPName pname, Single[] @params)
		{
			fixed (Single* params_ptr = @params)
			{
				Delegates.glColorTableParameterfv(target, pname, params_ptr);
			}
		}
		
		public static unsafe void ColorTableParameter(ColorTableTarget target, ColorTableParameterPName pname, ref Single @params)
		{
			fixed (Single* params_ptr = &@params)
			{
				Delegates.glColorTableParameterfv(target, pname, params_ptr);
			}
		}
		
		public static unsafe void ColorTableParameter(ColorTableTarget target, ColorTableParameterPName pname, Single* @params)
		{
			Delegates.glColorTableParameterfv(target, pname, @params);
		}
	
		public static unsafe void ColorTableParameter(ColorTableTarget target, ColorTableParameterPName pname, Int32[] @params)
		{
			fixed (Int32* params_ptr = @params)
			{
				Delegates.glColorTableParameteriv(target, pname, params_ptr);
			}
		}
		
		public static unsafe void ColorTableParameter(ColorTableTarget target, ColorTableParameterPName pname, ref Int32 @params)
		{
			fixed (Int32* params_ptr = &@params)
			{
				Delegates.glColorTableParameteriv(target, pname, params_ptr);
			}
		}
		
		public static unsafe void ColorTableParameter(ColorTableTarget target, ColorTableParameterPName pname, Int32* @params)
		{
			Delegates.glColorTableParameteriv(target, pname, @params);
		}
	
		public static void DepthFunc(DepthFunction func)
		{
			Delegates.glDepthFunc(func);
		}
	
		/// <summary>
		/// false stops depth writes while depth testing still runs, which lets transparent geometry
		/// be tested against, without occluding, what is drawn after it.
		/// </summary>
		public static void DepthMask(Boolean flag)
		{
			Delegates.glDepthMask(flag);
		}
	
		/// <summary>
		/// Both values are clamped to 0–1. Normalised device z from -1 to 1 maps linearly onto near
		/// to far, so with 0 and 1 a z of 0 lands at depth 0.5.
		/// </summary>
		public static void DepthRange(Double near, Double far)
		{
			Delegates.glDepthRange(near, far);
		}
	
		public static void Disable(EnableCap cap)
		{
			Delegates.glDisable(cap);
		}
	
		public static void Enable(EnableCap cap)
		{
			Delegates.glEnable(cap);
		}
	
		/// <summary>
		/// Closes the primitive opened by Begin; calling it without a matching Begin raises a GL
		/// error.
		/// </summary>
		public static void End()
		{
			Delegates.glEnd();
		}
	
		public static void EndQuery(QueryTarget target)
		{
			Delegates.glEndQuery(target);
		}
	
		/// <summary>
		/// Evaluates the enabled one-dimensional maps at grid points i1 through i2 of the grid set
		/// by MapGrid1; with a grid of 10 steps, i1 = 0 and i2 = 10 cover the whole range.
		/// </summary>
		public static void EvalMesh1(MeshMode1 mode, Int32 i1, Int32 i2)
		{
			Delegates.glEvalMesh1(mode, i1, i2);
		}
	
		/// <summary>
		/// Evaluates the maps set up with Map2 over the grid set by MapGrid2, from step i1 to i2
		/// along u and from j1 to j2 along v.
		/// </summary>
		public static void EvalMesh2(MeshMode2 mode, Int32 i1, Int32 i2, Int32 j1, Int32 j2)
		{
			Delegates.glEvalMesh2(mode, i1, i2, j1, j2);
		}
	
		/// <summary>
		/// Blocks until every earlier command has completed, whereas Flush only makes sure the
		/// commands are submitted and returns at once.
		/// </summary>
		public static void Finish()
		{
			Delegates.glFinish();
		}
	
		public static void Flush()
		{
			Delegates.glFlush();
		}

		public static void Fog(FogParameter pname, Int32 param)
		{
			Delegates.glFogi(pname, param);
		}
	
		public static void Fog(FogParameter pname, Single param)
		{
			Delegates.glFogf(pname, param);
		}
	
		/// <summary>
		/// The array length depends on pname: fog colour takes four values, while density, start
		/// and end take one.
		/// </summary>
		public static unsafe void Fog(FogParameter pname, Single[] param)
		{
			fixed (Single* param_ptr = param)
			{
				Delegates.glFogfv(pname, param_ptr);
			}
		}
	
		public static unsafe void Fog(FogParameter pname, Int32[] param)
		{
			fixed (Int32* param_ptr = param)
			{
				Delegates.glFogiv(pname, param_ptr);
			}
		}
		
		/// <summary>
		/// Builds the four-float fog colour from a Color. Any other pname throws a plain
		/// System.Exception before GL is called.
		/// </summary>
		public static void Fog(FogParameter pname, Color param)
		{
			if (pname != FogParameter.FogColor)
				throw new Exception();
			
			// Each channel is divided by 255f, so (255, 255, 255, 0) becomes (1, 1, 1, 0).
			float[] a = new float[4];
			a[0] = param.R / 255f;
			a[1] =param.G / 255f;
			a[2] =param.B / 255f;
			a[3] =param.A / 255f;
			// A float[] argument resolves to the Single[] overload, which pins the array and calls
			// glFogfv.
			Fog(pname, a);
		}
		
		/// <summary>
		/// Sends the fog equation as its enum value through glFogi; as with the Color form, a pname
		/// other than FogMode throws System.Exception.
		/// </summary>
		public static void Fog(FogParameter pname, FogMode param)
		{
			if (pname != FogParameter.FogMode)
				throw new Exception();
			
			Delegates.glFogi(pname, (int)param);
		}

		/// <summary>
		/// Multiplies the current matrix by a perspective projection. near and far must both be
		/// positive and left must differ from right, otherwise GL raises an error and leaves the
		/// matrix unchanged.
		/// </summary>
		public static void Frustum(Double left, Double right, Double bottom, Double top, Double near, Double far)
		{
			Delegates.glFrustum(left, right, bottom, top, near, far);
		}
	
		/// <summary>
		/// GL writes n new names into the first n elements, reinterpreted as UInt32; the array
		/// needs at least n entries.
		/// </summary>
		public static unsafe void GenBuffers(Int32 n, [Out] Int32[] buffers)
		{
			fixed (Int32* buffers_ptr = buffers)
			{
				Delegates.glGenBuffers(n, (UInt32*)buffers_ptr);
			}
		}
		
		/// <summary>
		/// Fits n = 1, since buffers is one variable.
		/// </summary>
		public static unsafe void GenBuffers(Int32 n, out Int32 buffers)
		{
			fixed (Int32* buffers_ptr = &buffers)
			{
				Delegates.glGenBuffers(n, (UInt32*)buffers_ptr);
				// Assigns the out parameter from the value GL wrote, which C# needs before the
				// method returns.
				buffers = *buffers_ptr;
			}
		}
		
		public static unsafe void GenBuffers(Int32 n, [Out] Int32* buffers)
		{
			Delegates.glGenBuffers(n, (UInt32*)buffers);
		}
	
		public static unsafe void GenBuffers(Int32 n, [Out] UInt32[] buffers)
		{
			fixed (UInt32* buffers_ptr = buffers)
			{
				Delegates.glGenBuffers(n, buffers_ptr);
			}
		}
		
		public static unsafe void GenBuffers(Int32 n, out UInt32 buffers)
		{
			fixed (UInt32* buffers_ptr = &buffers)
			{
				Delegates.glGenBuffers(n, buffers_ptr);
				buffers = *buffers_ptr;
			}
		}
		
		public static unsafe void GenBuffers(Int32 n, [Out] UInt32* buffers)
		{
			Delegates.glGenBuffers(n, buffers);
		}
	
		/// <summary>
		/// Returns the first of range consecutive new list names, so a return of 7 for GenLists(3)
		/// reserves 7, 8 and 9. It returns 0 when range is 0 or no such run is free.
		/// </summary>
		public static UInt32 GenLists(Int32 range)
		{
			return Delegates.glGenLists(range);
		}
	
		public static unsafe void GenTextures(Int32 n, [Out] Int32[] textures)
		{
			fixed (Int32* textures_ptr = textures)
			{
				Delegates.glGenTextures(n, (UInt32*)textures_ptr);
			}
		}
		
		public static unsafe void GenTextures(Int32 n, out Int32 textures)
		{
			fixed (Int32* textures_ptr = &textures)
			{
				Delegates.glGenTextures(n, (UInt32*)textures_ptr);
				textures = *textures_ptr;
			}
		}
		
		public static unsafe void GenTextures(Int32 n, [Out] Int32* textures)
		{
			Delegates.glGenTextures(n, (UInt32*)textures);
		}
	
		public static unsafe void GenTextures(Int32 n, [Out] UInt32[] textures)
		{
			fixed (UInt32* textures_ptr = textures)
			{
				Delegates.glGenTextures(n, textures_ptr);
			}
		}
		
		public static unsafe void GenTextures(Int32 n, out UInt32 textures)
		{
			fixed (UInt32* textures_ptr = &textures)
			{
				Delegates.glGenTextures(n, textures_ptr);
				textures = *textures_ptr;
			}
		}
		
		public static unsafe void GenTextures(Int32 n, [Out] UInt32* textures)
		{
			Delegates.glGenTextures(n, textures);
		}
		
		/// <summary>
		/// Allocates room for one name on the stack, which never moves, so no pinning is needed.
		/// The result is cast to int bit for bit.
		/// </summary>
		public static unsafe int GenTexture()
		{
			uint* ptr = stackalloc uint[1];
			
			Delegates.glGenTextures(1, ptr);
			
			return (int)*ptr;
		}

		/// <summary>
		/// The number of values GL writes depends on pname: the colour write mask query returns
		/// four, most flags one. The array must be long enough for the query.
		/// </summary>
		public static unsafe void GetBoolean(GetPName pname, [Out] Boolean[] param)
		{
			fixed (Boolean* param_ptr = param)
			{
				Delegates.glGetBooleanv(pname, param_ptr);
			}
		}
		
		/// <summary>
		/// Only queries that return a single value fit here, because GL writes as many values as
		/// pname has, starting at this one variable.
		/// </summary>
		public static unsafe void GetBoolean(GetPName pname, out Boolean param)
		{
			fixed (Boolean* param_ptr = &param)
			{
				Delegates.glGetBooleanv(pname, param_ptr);
				param = *param_ptr;
			}
		}
		
		public static unsafe void GetBoolean(GetPName pname, [Out] Boolean* param)
		{
			Delegates.glGetBooleanv(pname, param);
		}
	
		public static unsafe void GetDouble(GetPName pname, [Out] Double[] param)
		{
			fixed (Double* param_ptr = param)
			{
				Delegates.glGetDoublev(pname, param_ptr);
			}
		}
		
		public static unsafe void GetDouble(GetPName pname, out Double param)
		{
			fixed (Double* param_ptr = &param)
			{
				Delegates.glGetDoublev(pname, param_ptr);
				param = *param_ptr;
			}
		}
		
		public static unsafe void GetDouble(GetPName pname, [Out] Double* param)
		{
			Delegates.glGetDoublev(pname, param);
		}
	
		/// <summary>
		/// A 4x4 matrix query writes 16 floats, so the array must have at least 16 elements.
		/// </summary>
		public static unsafe void GetFloat(GetPName pname, [Out] Single[] param)
		{
			fixed (Single* param_ptr = param)
			{
				Delegates.glGetFloatv(pname, param_ptr);
			}
		}
		
		public static unsafe void GetFloat(GetPName pname, out Single param)
		{
			fixed (Single* param_ptr = &param)
			{
				Delegates.glGetFloatv(pname, param_ptr);
				param = *param_ptr;
			}
		}
		
		public static unsafe void GetFloat(GetPName pname, [Out] Single* param)
		{
			Delegates.glGetFloatv(pname, param);
		}
	
		/// <summary>
		/// A viewport query writes four integers: x, y, width and height.
		/// </summary>
		public static unsafe void GetInteger(GetPName pname, Int32[] param)
		{
			fixed (Int32* param_ptr = param)
			{
				Delegates.glGetIntegerv(pname, param_ptr);
			}
		}
		
		public static unsafe void GetInteger(GetPName pname, out Int32 param)
		{
			fixed (Int32* param_ptr = &param)
			{
				Delegates.glGetIntegerv(pname, param_ptr);
				param = *param_ptr;
			}
		}
		
		public static unsafe void GetInteger(GetPName pname, [Out] Int32* param)
		{
			Delegates.glGetIntegerv(pname, param);
		}
	
		/// <summary>
		/// Copies the zero-terminated ANSI string that GL returns into a managed string; a zero
		/// pointer gives null.
		/// </summary>
		public static string GetString(StringName name)
		{
			return Marshal.PtrToStringAnsi(Delegates.glGetString(name));
		}
	
		public static void Hint(HintTarget target, HintMode mode)
		{
			Delegates.glHint(target, mode);
		}
	
		/// <summary>
		/// Clears the name stack used while rendering in Select mode, so PushName and PopName calls
		/// start from an empty stack.
		/// </summary>
		public static void InitNames()
		{
			Delegates.glInitNames();
		}
	
		public static void Light(LightName light, LightParameter pname, Single param)
		{
			Delegates.glLightf(light, pname, param);
		}
	
		/// <summary>
		/// Vector parameters such as position and colours read four values. A position with w = 0
		/// makes the light directional, with the first three values as its direction.
		/// </summary>
		public static unsafe void Light(LightName light, LightParameter pname, Single[] param)
		{
			fixed (Single* param_ptr = param)
			{
				Delegates.glLightfv(light, pname, param_ptr);
			}
		}
		
		public static unsafe void Light(LightName light, LightParameter pname, Single* param)
		{
			Delegates.glLightfv(light, pname, param);
		}
	
		public static void Light(LightName light, LightParameter pname, Int32 param)
		{
			Delegates.glLighti(light, pname, param);
		}
	
		public static unsafe void Light(LightName light, LightParameter pname, Int32[] param)
		{
			fixed (Int32* param_ptr = param)
			{
				Delegates.glLightiv(light, pname, param_ptr);
			}
		}
		
		public static unsafe void Light(LightName light, LightParameter pname, Int32* param)
		{
			Delegates.glLightiv(light, pname, param);
		}

		/// <summary>
		/// Each bit of pattern, from the lowest bit up, is repeated factor times; GL clamps factor
		/// to 1–256. With 0x00FF and factor 2, lines draw 16 pixels on, then 16 off.
		/// </summary>
		public static void LineStipple(Int32 factor, UInt16 pattern)
		{
			Delegates.glLineStipple(factor, pattern);
		}

		public static void LineStipple(Int32 factor, Int16 pattern)
		{
			// The unchecked cast keeps the 16 bits, so (short)-256 becomes 0xFF00, which is 65280,
			// and -1 becomes 0xFFFF, a solid line.
			Delegates.glLineStipple(factor, unchecked((UInt16)pattern));
		}
	
		public static void LineWidth(Single width)
		{
			Delegates.glLineWidth(width);
		}

		/// <summary>
		/// CallLists adds this value to every name it reads, so one name array can drive different
		/// groups of lists just by changing the base.
		/// </summary>
		public static void ListBase(UInt32 listbase)
		{
			Delegates.glListBase(listbase);
		}
		
		public static void ListBase(int listbase)
		{
			Delegates.glListBase((uint)listbase);
		}
	
		/// <summary>
		/// Acts on the matrix stack picked by MatrixMode.
		/// </summary>
		public static void LoadIdentity()
		{
			Delegates.glLoadIdentity();
		}
	
		/// <summary>
		/// GL reads 16 values in column-major order, so elements 12, 13 and 14 hold the
		/// translation.
		/// </summary>
		public static unsafe void LoadMatrix(Double[] m)
		{
			fixed (Double* m_ptr = m)
			{
				Delegates.glLoadMatrixd(m_ptr);
			}
		}
		
		/// <summary>
		/// Pass the first of 16 contiguous doubles, for example ref values[0].
		/// </summary>
		public static unsafe void LoadMatrix(ref Double m)
		{
			fixed (Double* m_ptr = &m)
			{
				Delegates.glLoadMatrixd(m_ptr);
			}
		}
		
		public static unsafe void LoadMatrix(Double* m)
		{
			Delegates.glLoadMatrixd(m);
		}
	
		public static unsafe void LoadMatrix(Single[] m)
		{
			fixed (Single* m_ptr = m)
			{
				Delegates.glLoadMatrixf(m_ptr);
			}
		}
		
		public static unsafe void LoadMatrix(ref Single m)
		{
			fixed (Single* m_ptr = &m)
			{
				Delegates.glLoadMatrixf(m_ptr);
			}
		}
		
		public static unsafe void LoadMatrix(Single* m)
		{
			Delegates.glLoadMatrixf(m);
		}
		
		/// <summary>
		/// Pins the array that ToArray returns and hands it to GL, which takes its 16 doubles as a
		/// column-major matrix.
		/// </summary>
		public static unsafe void LoadMatrix(Matrix4 m)
		{
			fixed (Double* loc2 = m.ToArray()) {
				Delegates.glLoadMatrixd(loc2);
			}
		}
	
		/// <summary>
		/// points holds uorder × vorder control points, with ustride and vstride giving the number
		/// of values between neighbouring points. For 3D vertices with uorder 4, vorder 4, ustride
		/// 3 and vstride 12, the array needs 48 doubles.
		/// </summary>
		public static unsafe void Map2(MapTarget target, Double u1, Double u2, Int32 ustride, Int32 uorder, Double v1, Double v2, Int32 vstride, Int32 vorder, Double[] points)
		{
			fixed (Double* points_ptr = points)
			{
				Delegates.glMap2d(target, u1, u2, ustride, uorder, v1, v2, vstride, vorder, points_ptr);
			}
		}
		
		public static unsafe void Map2(MapTarget target, Double u1, Double u2, Int32 ustride, Int32 uorder, Double v1, Double v2, Int32 vstride, Int32 vorder, ref Double points)
		{
			fixed (Double* points_ptr = &points)
			{
				Delegates.glMap2d(target, u1, u2, ustride, uorder, v1, v2, vstride, vorder, points_ptr);
			}
		}
		
		public static unsafe void Map2(MapTarget target, Double u1, Double u2, Int32 ustride, Int32 uorder, Double v1, Double v2, Int32 vstride, Int32 vorder, Double* points)
		{
			Delegates.glMap2d(target, u1, u2, ustride, uorder, v1, v2, vstride, vorder, points);
		}
	
		public static unsafe void Map2(MapTarget target, Single u1, Single u2, Int32 ustride, Int32 uorder, Single v1, Single v2, Int32 vstride, Int32 vorder, Single[] points)
		{
			fixed (Single* points_ptr = points)
			{
				Delegates.glMap2f(target, u1, u2, ustride, uorder, v1, v2, vstride, vorder, points_ptr);
			}
		}
		
		public static unsafe void Map2(MapTarget target, Single u1, Single u2, Int32 ustride, Int32 uorder, Single v1, Single v2, Int32 vstride, Int32 vorder, ref Single points)
		{
			fixed (Single* points_ptr = &points)
			{
				Delegates.glMap2f(target, u1, u2, ustride, uorder, v1, v2, vstride, vorder, points_ptr);
			}
		}
		
		public static unsafe void Map2(MapTarget target, Single u1, Single u2, Int32 ustride, Int32 uorder, Single v1, Single v2, Int32 vstride, Int32 vorder, Single* points)
		{
			Delegates.glMap2f(target, u1, u2, ustride, uorder, v1, v2, vstride, vorder, points);
		}
	
		/// <summary>
		/// Sets un equal steps from u1 to u2 for EvalMesh1: un 10, u1 0 and u2 1 give a step of
		/// 0.1.
		/// </summary>
		public static void MapGrid1(Int32 un, Single u1, Single u2)
		{
			Delegates.glMapGrid1f(un, u1, u2);
		}
	
		public static void MapGrid1(Int32 un, Double u1, Double u2)
		{
			Delegates.glMapGrid1d(un, u1, u2);
		}
	
		/// <summary>
		/// Defines a two-dimensional grid for EvalMesh2, with un steps across u1–u2 and vn steps
		/// across v1–v2.
		/// </summary>
		public static void MapGrid2(Int32 un, Single u1, Single u2, Int32 vn, Single v1, Single v2)
		{
			Delegates.glMapGrid2f(un, u1, u2, vn, v1, v2);
		}
	
		public static void MapGrid2(Int32 un, Double u1, Double u2, Int32 vn, Double v1, Double v2)
		{
			Delegates.glMapGrid2d(un, u1, u2, vn, v1, v2);
		}
	
		public static void MatrixMode(MatrixMode mode)
		{
			Delegates.glMatrixMode(mode);
		}
	
		/// <summary>
		/// Replaces the current matrix with current × m; m is read as 16 values in column-major
		/// order.
		/// </summary>
		public static unsafe void MultMatrix(Double[] m)
		{
			fixed (Double* m_ptr = m)
			{
				Delegates.glMultMatrixd(m_ptr);
			}
		}
		
		public static unsafe void MultMatrix(ref Double m)
		{
			fixed (Double* m_ptr = &m)
			{
				Delegates.glMultMatrixd(m_ptr);
			}
		}
		
		public static unsafe void MultMatrix(Double* m)
		{
			Delegates.glMultMatrixd(m);
		}
	
		public static unsafe void MultMatrix(Single[] m)
		{
			fixed (Single* m_ptr = m)
			{
				Delegates.glMultMatrixf(m_ptr);
			}
		}
		
		public static unsafe void MultMatrix(ref Single m)
		{
			fixed (Single* m_ptr = &m)
			{
				Delegates.glMultMatrixf(m_ptr);
			}
		}
		
		public static unsafe void MultMatrix(Single* m)
		{
			Delegates.glMultMatrixf(m);
		}
		
		/// <summary>
		/// Pins the array from ToArray in the same way as LoadMatrix(Matrix4), then multiplies it
		/// into the current matrix.
		/// </summary>
		public static unsafe void MultMatrix(Matrix4 m)
		{
			fixed (Double* loc2 = m.ToArray()) {
				Delegates.glMultMatrixd(loc2);
			}
		}
	
		/// <summary>
		/// Integer components map to -1 to 1, so SByte 127 gives 1.0. GL does not rescale the
		/// normal to unit length unless normalisation is enabled.
		/// </summary>
		public static void Normal3(SByte x, SByte y, SByte z)
		{
			Delegates.glNormal3b(x, y, z);
		}
	
		public static unsafe void Normal3(SByte[] v)
		{
			fixed (SByte* v_ptr = v)
			{
				Delegates.glNormal3bv(v_ptr);
			}
		}
		
		public static unsafe void Normal3(ref SByte v)
		{
			fixed (SByte* v_ptr = &v)
			{
				Delegates.glNormal3bv(v_ptr);
			}
		}
		
		public static unsafe void Normal3(SByte* v)
		{
			Delegates.glNormal3bv(v);
		}
	
		public static void Normal3(Int16 x, Int16 y, Int16 z)
		{
			Delegates.glNormal3s(x, y, z);
		}
	
		public static unsafe void Normal3(Int16[] v)
		{
			fixed (Int16* v_ptr = v)
			{
				Delegates.glNormal3sv(v_ptr);
			}
		}
		
		public static unsafe void Normal3(ref Int16 v)
		{
			fixed (Int16* v_ptr = &v)
			{
				Delegates.glNormal3sv(v_ptr);
			}
		}
		
		public static unsafe void Normal3(Int16* v)
		{
			Delegates.glNormal3sv(v);
		}
	
		public static void Normal3(Int32 x, Int32 y, Int32 z)
		{
			Delegates.glNormal3i(x, y, z);
		}
	
		public static unsafe void Normal3(Int32[] v)
		{
			fixed (Int32* v_ptr = v)
			{
				Delegates.glNormal3iv(v_ptr);
			}
		}
		
		public static unsafe void Normal3(ref Int32 v)
		{
			fixed (Int32* v_ptr = &v)
			{
				Delegates.glNormal3iv(v_ptr);
			}
		}
		
		public static unsafe void Normal3(Int32* v)
		{
			Delegates.glNormal3iv(v);
		}
	
		public static void Normal3(Single x, Single y, Single z)
		{
			Delegates.glNormal3f(x, y, z);
		}
	
		public static unsafe void Normal3(Single[] v)
		{
			fixed (Single* v_ptr = v)
			{
				Delegates.glNormal3fv(v_ptr);
			}
		}
		
		public static unsafe void Normal3(ref Single v)
		{
			fixed (Single* v_ptr = &v)
			{
				Delegates.glNormal3fv(v_ptr);
			}
		}
		
		public static unsafe void Normal3(Single* v)
		{
			Delegates.glNormal3fv(v);
		}

		public static void Normal3(Double x, Double y, Double z)
		{
			Delegates.glNormal3d(x, y, z);
		}
	
		public static unsafe void Normal3(Double[] v)
		{
			fixed (Double* v_ptr = v)
			{
				Delegates.glNormal3dv(v_ptr);
			}
		}
		
		public static unsafe void Normal3(ref Double v)
		{
			fixed (Double* v_ptr = &v)
			{
				Delegates.glNormal3dv(v_ptr);
			}
		}
		
		public static unsafe void Normal3(Double* v)
		{
			Delegates.glNormal3dv(v);
		}

		/// <summary>
		/// Multiplies the current matrix by a parallel projection; left must differ from right,
		/// bottom from top and near from far.
		/// </summary>
		public static void Ortho(Double left, Double right, Double bottom, Double top, Double near, Double far)
		{
			Delegates.glOrtho(left, right, bottom, top, near, far);
		}
	
		public static void PolygonMode(MaterialFace face, PolygonMode mode)
		{
			Delegates.glPolygonMode(face, mode);
		}
	
		/// <summary>
		/// The pattern is a 32 × 32 bitmask, so GL reads 128 bytes starting at it.
		/// </summary>
		public static unsafe void PolygonStipple(Byte[] pattern)
		{
			fixed (Byte* pattern_ptr = pattern)
			{
				Delegates.glPolygonStipple(pattern_ptr);
			}
		}
		
		public static unsafe void PolygonStipple(ref Byte pattern)
		{
			fixed (Byte* pattern_ptr = &pattern)
			{
				Delegates.glPolygonStipple(pattern_ptr);
			}
		}
		
		public static unsafe void PolygonStipple(Byte* pattern)
		{
			Delegates.glPolygonStipple(pattern);
		}

		/// <summary>
		/// Pushes the attribute groups selected by mask; PopAttrib restores them. Pushing past the
		/// stack depth raises a GL error.
		/// </summary>
		public static void PushAttrib(AttribMask mask)
		{
			Delegates.glPushAttrib(mask);
		}
	
		/// <summary>
		/// Works on the stack of the current MatrixMode, so a pop must happen in the same mode as
		/// its push.
		/// </summary>
		public static void PushMatrix()
		{
			Delegates.glPushMatrix();
		}
	
		public static void PushName(UInt32 name)
		{
			Delegates.glPushName(name);
		}
	
		public static void PointSize(Single size)
		{
			Delegates.glPointSize(size);
		}
	
		public static void PopAttrib()
		{
			Delegates.glPopAttrib();
		}
	
		public static void PopMatrix()
		{
			Delegates.glPopMatrix();
		}
	
		public static void PopName()
		{
			Delegates.glPopName();
		}
	
		/// <summary>
		/// result needs room for width × height pixels in the given format and type: 640 × 480 RGBA
		/// bytes takes 1,228,800 bytes. x and y count from the lower-left corner of the window.
		/// </summary>
		public static void ReadPixels(Int32 x, Int32 y, Int32 width, Int32 height, PixelFormat format, PixelType type, [Out] IntPtr result)
		{
			Delegates.glReadPixels(x, y, width, height, format, type, result);
		}

		/// <summary>
		/// Rows are padded to the pack alignment, which defaults to 4: a 3-pixel-wide RGB byte row
		/// takes 9 bytes padded to 12, so 3 × 2 pixels need 24 bytes, not 18.
		/// </summary>
		public static void ReadPixels<T>(Int32 x, Int32 y, Int32 width, Int32 height, PixelFormat format, PixelType type, [In, Out] T[] result) where T : struct
		{
			GCHandle result_ptr = GCHandle.Alloc(result, GCHandleType.Pinned);
			try
			{
				Delegates.glReadPixels(x, y, width, height, format, type, result_ptr.AddrOfPinnedObject());
			}
			finally
			{
				result_ptr.Free();
			}
		}
	
		public static void ReadPixels<T>(Int32 x, Int32 y, Int32 width, Int32 height, PixelFormat format, PixelType type, [In, Out] T[,] result) where T : struct
		{
			GCHandle result_ptr = GCHandle.Alloc(result, GCHandleType.Pinned);
			try
			{
				Delegates.glReadPixels(x, y, width, height, format, type, result_ptr.AddrOfPinnedObject());
			}
			finally
			{
				result_ptr.Free();
			}
		}
	
		public static void ReadPixels<T>(Int32 x, Int32 y, Int32 width, Int32 height, PixelFormat format, PixelType type, [In, Out] T[,,] result) where T : struct
		{
			GCHandle result_ptr = GCHandle.Alloc(result, GCHandleType.Pinned);
			try
			{
				Delegates.glReadPixels(x, y, width, height, format, type, result_ptr.AddrOfPinnedObject());
			}
			finally
			{
				result_ptr.Free();
			}
		}

		/// <summary>
		/// GL writes into the pinned box, and only the copy at the end carries the pixels to the
		/// caller. The read must fit in one T: a 1 × 1 RGBA byte read writes 4 bytes, which fits a
		/// 4-byte struct.
		/// </summary>
		public static void ReadPixels<T>(Int32 x, Int32 y, Int32 width, Int32 height, PixelFormat format, PixelType type, [In, Out] ref T result) where T : struct
		{
			GCHandle result_ptr = GCHandle.Alloc(result, GCHandleType.Pinned);
			try
			{
				Delegates.glReadPixels(x, y, width, height, format, type, result_ptr.AddrOfPinnedObject());
				// Unboxes the pixels GL wrote back into the caller's variable.
				result = (T)result_ptr.Target;
			}
			finally
			{
				result_ptr.Free();
			}
		}
	
		/// <summary>
		/// Draws an axis-aligned rectangle with corners (x1, y1) and (x2, y2) at z = 0, as a
		/// polygon.
		/// </summary>
		public static void Rect(Int16 x1, Int16 y1, Int16 x2, Int16 y2)
		{
			Delegates.glRects(x1, y1, x2, y2);
		}
	
		/// <summary>
		/// v1 and v2 each supply two values, an x and a y, for the opposite corners.
		/// </summary>
		public static unsafe void Rect(Int16[] v1, Int16[] v2)
		{
			fixed (Int16* v1_ptr = v1)
			fixed (Int16* v2_ptr = v2)
			{
				Delegates.glRectsv(v1_ptr, v2_ptr);
			}
		}
		
		public static unsafe void Rect(ref Int16 v1, ref Int16 v2)
		{
			fixed (Int16* v1_ptr = &v1)
			fixed (Int16* v2_ptr = &v2)
			{
				Delegates.glRectsv(v1_ptr, v2_ptr);
			}
		}
		
		public static unsafe void Rect(Int16* v1, Int16* v2)
		{
			Delegates.glRectsv(v1, v2);
		}
	
		public static void Rect(Int32 x1, Int32 y1, Int32 x2, Int32 y2)
		{
			Delegates.glRecti(x1, y1, x2, y2);
		}
	
		public static unsafe void Rect(Int32[] v1, Int32[] v2)
		{
			fixed (Int32* v1_ptr = v1)
			fixed (Int32* v2_ptr = v2)
			{
				Delegates.glRectiv(v1_ptr, v2_ptr);
			}
		}
		
		public static unsafe void Rect(ref Int32 v1, ref Int32 v2)
		{
			fixed (Int32* v1_ptr = &v1)
			fixed (Int32* v2_ptr = &v2)
			{
				Delegates.glRectiv(v1_ptr, v2_ptr);
			}
		}
		
		public static unsafe void Rect(Int32* v1, Int32* v2)
		{
			Delegates.glRectiv(v1, v2);
		}
	
		public static void Rect(Single x1, Single y1, Single x2, Single y2)
		{
			Delegates.glRectf(x1, y1, x2, y2);
		}
	
		public static unsafe void Rect(Single[] v1, Single[] v2)
		{
			fixed (Single* v1_ptr = v1)
			fixed (Single* v2_ptr = v2)
			{
				Delegates.glRectfv(v1_ptr, v2_ptr);
			}
		}
		
		public static unsafe void Rect(ref Single v1, ref Single v2)
		{
			fixed (Single* v1_ptr = &v1)
			fixed (Single* v2_ptr = &v2)
			{
				Delegates.glRectfv(v1_ptr, v2_ptr);
			}
		}
		
		public static unsafe void Rect(Single* v1, Single* v2)
		{
			Delegates.glRectfv(v1, v2);
		}

		public static void Rect(Double x1, Double y1, Double x2, Double y2)
		{
			Delegates.glRectd(x1, y1, x2, y2);
		}
	
		public static unsafe void Rect(Double[] v1, Double[] v2)
		{
			fixed (Double* v1_ptr = v1)
			fixed (Double* v2_ptr = v2)
			{
				Delegates.glRectdv(v1_ptr, v2_ptr);
			}
		}
		
		public static unsafe void Rect(ref Double v1, ref Double v2)
		{
			fixed (Double* v1_ptr = &v1)
			fixed (Double* v2_ptr = &v2)
			{
				Delegates.glRectdv(v1_ptr, v2_ptr);
			}
		}
		
		public static unsafe void Rect(Double* v1, Double* v2)
		{
			Delegates.glRectdv(v1, v2);
		}

		/// <summary>
		/// Switches the render mode and returns a count for the mode being left: when leaving
		/// Select, the number of hit records written to the SelectBuffer array, or a negative value
		/// if it overflowed.
		/// </summary>
		public static int RenderMode(RenderingMode mode)
		{
			return Delegates.glRenderMode(mode);
		}

		/// <summary>
		/// angle is in degrees, about the axis (x, y, z); Rotate(90, 0, 0, 1) turns x onto y.
		/// </summary>
		public static void Rotate(Double angle, Double x, Double y, Double z)
		{
			Delegates.glRotated(angle, x, y, z);
		}
	
		public static void Rotate(Single angle, Single x, Single y, Single z)
		{
			Delegates.glRotatef(angle, x, y, z);
		}
	
		public static void Scale(Single x, Single y, Single z)
		{
			Delegates.glScalef(x, y, z);
		}
	
		public static void Scale(Double x, Double y, Double z)
		{
			Delegates.glScaled(x, y, z);
		}

		/// <summary>
		/// Limits drawing to the box only while scissor testing is enabled; x and y count from the
		/// lower-left corner.
		/// </summary>
		public static void Scissor(Int32 x, Int32 y, Int32 width, Int32 height)
		{
			Delegates.glScissor(x, y, width, height);
		}
	
		/// <summary>
		/// size is an element count, and the Int32 elements are reinterpreted as UInt32.
		/// </summary>
		public static unsafe void SelectBuffer(Int32 size, [Out] Int32[] buffer)
		{
			fixed (Int32* buffer_ptr = buffer)
			{
				Delegates.glSelectBuffer(size, (UInt32*)buffer_ptr);
			}
		}
		
		/// <summary>
		/// The hits are written when RenderMode leaves Select, after this call, so GL is given the
		/// one element the out variable holds, whatever size asks for.
		/// </summary>
		public static unsafe void SelectBuffer(Int32 size, out Int32 buffer)
		{
			fixed (Int32* buffer_ptr = &buffer)
			{
				Delegates.glSelectBuffer(1, (UInt32*)buffer_ptr);
			}
		}
		
		/// <summary>
		/// The caller keeps the memory valid until RenderMode leaves Select, because the hit
		/// records are written then.
		/// </summary>
		public static unsafe void SelectBuffer(Int32 size, [Out] Int32* buffer)
		{
			Delegates.glSelectBuffer(size, (UInt32*)buffer);
		}
	
		public static unsafe void SelectBuffer(Int32 size, [Out] UInt32[] buffer)
		{
			fixed (UInt32* buffer_ptr = buffer)
			{
				Delegates.glSelectBuffer(size, buffer_ptr);
			}
		}
		
		/// <summary>
		/// Like the Int32 out form, passes 1 as the size whatever size holds.
		/// </summary>
		public static unsafe void SelectBuffer(Int32 size, out UInt32 buffer)
		{
			fixed (UInt32* buffer_ptr = &buffer)
			{
				Delegates.glSelectBuffer(1, buffer_ptr);
			}
		}
		
		public static unsafe void SelectBuffer(Int32 size, [Out] UInt32* buffer)
		{
			Delegates.glSelectBuffer(size, buffer);
		}

		public static void ShadeModel(ShadingModel mode)
		{
			Delegates.glShadeModel(mode);
		}

		/// <summary>
		/// Two-component forms set r to 0 and q to 1 in the current texture coordinate.
		/// </summary>
		public static void TexCoord2(Int16 s, Int16 t)
		{
			Delegates.glTexCoord2s(s, t);
		}
	
		public static unsafe void TexCoord2(Int16[] v)
		{
			fixed (Int16* v_ptr = v)
			{
				Delegates.glTexCoord2sv(v_ptr);
			}
		}
		
		public static unsafe void TexCoord2(ref Int16 v)
		{
			fixed (Int16* v_ptr = &v)
			{
				Delegates.glTexCoord2sv(v_ptr);
			}
		}
		
		public static unsafe void TexCoord2(Int16* v)
		{
			Delegates.glTexCoord2sv(v);
		}
	
		public static void TexCoord2(Int32 s, Int32 t)
		{
			Delegates.glTexCoord2i(s, t);
		}
	
		public static unsafe void TexCoord2(Int32[] v)
		{
			fixed (Int32* v_ptr = v)
			{
				Delegates.glTexCoord2iv(v_ptr);
			}
		}
		
		public static unsafe void TexCoord2(ref Int32 v)
		{
			fixed (Int32* v_ptr = &v)
			{
				Delegates.glTexCoord2iv(v_ptr);
			}
		}
		
		public static unsafe void TexCoord2(Int32* v)
		{
			Delegates.glTexCoord2iv(v);
		}
	
		public static void TexCoord2(Single s, Single t)
		{
			Delegates.glTexCoord2f(s, t);
		}
	
		public static unsafe void TexCoord2(Single[] v)
		{
			fixed (Single* v_ptr = v)
			{
				Delegates.glTexCoord2fv(v_ptr);
			}
		}
		
		public static unsafe void TexCoord2(ref Single v)
		{
			fixed (Single* v_ptr = &v)
			{
				Delegates.glTexCoord2fv(v_ptr);
			}
		}
		
		public static unsafe void TexCoord2(Single* v)
		{
			Delegates.glTexCoord2fv(v);
		}

		public static void TexCoord2(Double s, Double t)
		{
			Delegates.glTexCoord2d(s, t);
		}
	
		public static unsafe void TexCoord2(Double[] v)
		{
			fixed (Double* v_ptr = v)
			{
				Delegates.glTexCoord2dv(v_ptr);
			}
		}
		
		public static unsafe void TexCoord2(ref Double v)
		{
			fixed (Double* v_ptr = &v)
			{
				Delegates.glTexCoord2dv(v_ptr);
			}
		}
		
		public static unsafe void TexCoord2(Double* v)
		{
			Delegates.glTexCoord2dv(v);
		}

		/// <summary>
		/// Acts on the unit chosen by ActiveTexture; the colour parameter takes four values through
		/// the array or pointer forms.
		/// </summary>
		public static void TexEnv(TextureEnvTarget target, TextureEnvParameter pname, Single param)
		{
			Delegates.glTexEnvf(target, pname, param);
		}
	
		public static unsafe void TexEnv(TextureEnvTarget target, TextureEnvParameter pname, Single[] @params)
		{
			fixed (Single* params_ptr = @params)
			{
				Delegates.glTexEnvfv(target, pname, params_ptr);
			}
		}
		
		public static unsafe void TexEnv(TextureEnvTarget target, TextureEnvParameter pname, Single* @params)
		{
			Delegates.glTexEnvfv(target, pname, @params);
		}
	
		public static void TexEnv(TextureEnvTarget target, TextureEnvParameter pname, Int32 param)
		{
			Delegates.glTexEnvi(target, pname, param);
		}
	
		public static unsafe void TexEnv(TextureEnvTarget target, TextureEnvParameter pname, Int32[] @params)
		{
			fixed (Int32* params_ptr = @params)
			{
				Delegates.glTexEnviv(target, pname, params_ptr);
			}
		}
		
		public static unsafe void TexEnv(TextureEnvTarget target, TextureEnvParameter pname, Int32* @params)
		{
			Delegates.glTexEnviv(target, pname, @params);
		}

		/// <summary>
		/// IntPtr.Zero allocates the level without filling it. With a pixel unpack buffer bound,
		/// data is a byte offset into that buffer.
		/// </summary>
		public static void TexImage2D(TextureTarget target, Int32 level, PixelInternalFormat internalformat, Int32 width, Int32 height, Int32 border, PixelFormat format, PixelType type, IntPtr data)
		{
			Delegates.glTexImage2D(target, level, internalformat, width, height, border, format, type, data);
		}

		/// <summary>
		/// GL copies the texels during the call, so the pin is freed straight afterwards. The array
		/// must hold width × height pixels with rows padded to the unpack alignment.
		/// </summary>
		public static void TexImage2D<T>(TextureTarget target, Int32 level, PixelInternalFormat internalformat, Int32 width, Int32 height, Int32 border, PixelFormat format, PixelType type, [In, Out] T[] data) where T : struct
		{
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glTexImage2D(target, level, internalformat, width, height, border, format, type, data_ptr.AddrOfPinnedObject());
			}
			finally
			{
				data_ptr.Free();
			}
		}
	
		public static void TexImage2D<T>(TextureTarget target, Int32 level, PixelInternalFormat internalformat, Int32 width, Int32 height, Int32 border, PixelFormat format, PixelType type, [In, Out] T[,] data) where T : struct
		{
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glTexImage2D(target, level, internalformat, width, height, border, format, type, data_ptr.AddrOfPinnedObject());
			}
			finally
			{
				data_ptr.Free();
			}
		}
	
		public static void TexImage2D<T>(TextureTarget target, Int32 level, PixelInternalFormat internalformat, Int32 width, Int32 height, Int32 border, PixelFormat format, PixelType type, [In, Out] T[,,] data) where T : struct
		{
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glTexImage2D(target, level, internalformat, width, height, border, format, type, data_ptr.AddrOfPinnedObject());
			}
			finally
			{
				data_ptr.Free();
			}
		}
	
		public static void TexImage2D<T>(TextureTarget target, Int32 level, PixelInternalFormat internalformat, Int32 width, Int32 height, Int32 border, PixelFormat format, PixelType type, [In, Out] ref T data) where T : struct
		{
			GCHandle data_ptr = GCHandle.Alloc(data, GCHandleType.Pinned);
			try
			{
				Delegates.glTexImage2D(target, level, internalformat, width, height, border, format, type, data_ptr.AddrOfPinnedObject());
				// Unboxes the pinned copy into the caller's variable; for an upload the value is
				// unchanged.
				data = (T)data_ptr.Target;
			}
			finally
			{
				data_ptr.Free();
			}
		}
	
		public static void TexParameter(TextureTarget target, TextureParameterName pname, Int32 param)
		{
			Delegates.glTexParameteri(target, pname, param);
		}
	
		/// <summary>
		/// Vector parameters such as the border colour read four values from the array.
		/// </summary>
		public static unsafe void TexParameter(TextureTarget target, TextureParameterName pname, Int32[] param)
		{
			fixed (Int32* param_ptr = param)
			{
				Delegates.glTexParameteriv(target, pname, param_ptr);
			}
		}
		
		public static unsafe void TexParameter(TextureTarget target, TextureParameterName pname, ref Int32 param)
		{
			fixed (Int32* param_ptr = &param)
			{
				Delegates.glTexParameteriv(target, pname, param_ptr);
			}
		}
		
		public static unsafe void TexParameter(TextureTarget target, TextureParameterName pname, Int32* param)
		{
			Delegates.glTexParameteriv(target, pname, param);
		}
	
		public static void TexParameter(TextureTarget target, TextureParameterName pname, Single param)
		{
			Delegates.glTexParameterf(target, pname, param);
		}
	
		public static unsafe void TexParameter(TextureTarget target, TextureParameterName pname, Single[] param)
		{
			fixed (Single* param_ptr = param)
			{
				Delegates.glTexParameterfv(target, pname, param_ptr);
			}
		}
		
		public static unsafe void TexParameter(TextureTarget target, TextureParameterName pname, ref Single param)
		{
			fixed (Single* param_ptr = &param)
			{
				Delegates.glTexParameterfv(target, pname, param_ptr);
			}
		}
		
		public static unsafe void TexParameter(TextureTarget target, TextureParameterName pname, Single* param)
		{
			Delegates.glTexParameterfv(target, pname, param);
		}

		public static void Translate(Double x, Double y, Double z)
		{
			Delegates.glTranslated(x, y, z);
		}
	
		public static void Translate(Single x, Single y, Single z)
		{
			Delegates.glTranslatef(x, y, z);
		}

		/// <summary>
		/// Sets the uniform on the program last passed to UseProgram; a location of -1 is ignored
		/// without error.
		/// </summary>
		public static void Uniform1(Int32 location, Single v0)
		{
			Delegates.glUniform1f(location, v0);
		}
	
		/// <summary>
		/// count is the number of array elements to set, each one value here; value needs count
		/// entries.
		/// </summary>
		public static unsafe void Uniform1(Int32 location, Int32 count, Single[] value)
		{
			fixed (Single* value_ptr = value)
			{
				Delegates.glUniform1fv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform1(Int32 location, Int32 count, ref Single value)
		{
			fixed (Single* value_ptr = &value)
			{
				Delegates.glUniform1fv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform1(Int32 location, Int32 count, Single* value)
		{
			Delegates.glUniform1fv(location, count, value);
		}
	
		public static void Uniform1(Int32 location, Int32 v0)
		{
			Delegates.glUniform1i(location, v0);
		}
	
		public static unsafe void Uniform1(Int32 location, Int32 count, Int32[] value)
		{
			fixed (Int32* value_ptr = value)
			{
				Delegates.glUniform1iv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform1(Int32 location, Int32 count, ref Int32 value)
		{
			fixed (Int32* value_ptr = &value)
			{
				Delegates.glUniform1iv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform1(Int32 location, Int32 count, Int32* value)
		{
			Delegates.glUniform1iv(location, count, value);
		}

		public static void Uniform2(Int32 location, Single v0, Single v1)
		{
			Delegates.glUniform2f(location, v0, v1);
		}
	
		/// <summary>
		/// Each element is a two-component vector, so value needs 2 × count entries: count 3 reads
		/// 6.
		/// </summary>
		public static unsafe void Uniform2(Int32 location, Int32 count, Single[] value)
		{
			fixed (Single* value_ptr = value)
			{
				Delegates.glUniform2fv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform2(Int32 location, Int32 count, ref Single value)
		{
			fixed (Single* value_ptr = &value)
			{
				Delegates.glUniform2fv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform2(Int32 location, Int32 count, Single* value)
		{
			Delegates.glUniform2fv(location, count, value);
		}
	
		public static void Uniform2(Int32 location, Int32 v0, Int32 v1)
		{
			Delegates.glUniform2i(location, v0, v1);
		}
	
		public static unsafe void Uniform2(Int32 location, Int32 count, Int32[] value)
		{
			fixed (Int32* value_ptr = value)
			{
				Delegates.glUniform2iv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform2(Int32 location, Int32 count, ref Int32 value)
		{
			fixed (Int32* value_ptr = &value)
			{
				Delegates.glUniform2iv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform2(Int32 location, Int32 count, Int32* value)
		{
			Delegates.glUniform2iv(location, count, value);
		}

		public static void Uniform3(Int32 location, Single v0, Single v1, Single v2)
		{
			Delegates.glUniform3f(location, v0, v1, v2);
		}
	
		/// <summary>
		/// count 2 reads 6 values, filling two vec3 elements.
		/// </summary>
		public static unsafe void Uniform3(Int32 location, Int32 count, Single[] value)
		{
			fixed (Single* value_ptr = value)
			{
				Delegates.glUniform3fv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform3(Int32 location, Int32 count, ref Single value)
		{
			fixed (Single* value_ptr = &value)
			{
				Delegates.glUniform3fv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform3(Int32 location, Int32 count, Single* value)
		{
			Delegates.glUniform3fv(location, count, value);
		}

		public static void Uniform3(Int32 location, Int32 v0, Int32 v1, Int32 v2)
		{
			Delegates.glUniform3i(location, v0, v1, v2);
		}
	
		public static unsafe void Uniform3(Int32 location, Int32 count, Int32[] value)
		{
			fixed (Int32* value_ptr = value)
			{
				Delegates.glUniform3iv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform3(Int32 location, Int32 count, ref Int32 value)
		{
			fixed (Int32* value_ptr = &value)
			{
				Delegates.glUniform3iv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform3(Int32 location, Int32 count, Int32* value)
		{
			Delegates.glUniform3iv(location, count, value);
		}

		public static void Uniform4(Int32 location, Single v0, Single v1, Single v2, Single v3)
		{
			Delegates.glUniform4f(location, v0, v1, v2, v3);
		}
	
		/// <summary>
		/// value needs 4 × count entries.
		/// </summary>
		public static unsafe void Uniform4(Int32 location, Int32 count, Single[] value)
		{
			fixed (Single* value_ptr = value)
			{
				Delegates.glUniform4fv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform4(Int32 location, Int32 count, ref Single value)
		{
			fixed (Single* value_ptr = &value)
			{
				Delegates.glUniform4fv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform4(Int32 location, Int32 count, Single* value)
		{
			Delegates.glUniform4fv(location, count, value);
		}

		public static void Uniform4(Int32 location, Int32 v0, Int32 v1, Int32 v2, Int32 v3)
		{
			Delegates.glUniform4i(location, v0, v1, v2, v3);
		}
	
		public static unsafe void Uniform4(Int32 location, Int32 count, Int32[] value)
		{
			fixed (Int32* value_ptr = value)
			{
				Delegates.glUniform4iv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform4(Int32 location, Int32 count, ref Int32 value)
		{
			fixed (Int32* value_ptr = &value)
			{
				Delegates.glUniform4iv(location, count, value_ptr);
			}
		}
		
		public static unsafe void Uniform4(Int32 location, Int32 count, Int32* value)
		{
			Delegates.glUniform4iv(location, count, value);
		}

		/// <summary>
		/// Each matrix takes 4 floats; transpose true means the values are given row by row instead
		/// of column by column.
		/// </summary>
		public static unsafe void UniformMatrix2(Int32 location, Int32 count, Boolean transpose, Single[] value)
		{
			fixed (Single* value_ptr = value)
			{
				Delegates.glUniformMatrix2fv(location, count, transpose, value_ptr);
			}
		}
		
		public static unsafe void UniformMatrix2(Int32 location, Int32 count, Boolean transpose, ref Single value)
		{
			fixed (Single* value_ptr = &value)
			{
				Delegates.glUniformMatrix2fv(location, count, transpose, value_ptr);
			}
		}
		
		public static unsafe void UniformMatrix2(Int32 location, Int32 count, Boolean transpose, Single* value)
		{
			Delegates.glUniformMatrix2fv(location, count, transpose, value);
		}

		/// <summary>
		/// A 2x3 matrix has 2 columns of 3 rows, so each of the count matrices takes 6 floats.
		/// </summary>
		public static unsafe void UniformMatrix2x3(Int32 location, Int32 count, Boolean transpose, Single[] value)
		{
			fixed (Single* value_ptr = value)
			{
				Delegates.glUniformMatrix2x3fv(location, count, transpose, value_ptr);
			}
		}
		
		public static unsafe void UniformMatrix2x3(Int32 location, Int32 count, Boolean transpose, ref Single value)
		{
			fixed (Single* value_ptr = &value)
			{
				Delegates.glUniformMatrix2x3fv(location, count, transpose, value_ptr);
			}
		}
		
		public static unsafe void UniformMatrix2x3(Int32 location, Int32 count, Boolean transpose, Single* value)
		{
			Delegates.glUniformMatrix2x3fv(location, count, transpose, value);
		}


		/// <summary>
		/// 8 floats per matrix: 2 columns of 4.
		/// </summary>
		public static unsafe void UniformMatrix2x4(Int32 location, Int32 count, Boolean transpose, Single[] value)
		{
			fixed (Single* value_ptr = value)
			{
				Delegates.glUniformMatrix2x4fv(location, count, transpose, value_ptr);
			}
		}
		
		public static unsafe void UniformMatrix2x4(Int32 location, Int32 count, Boolean transpose, ref Single value)
		{
			fixed (Single* value_ptr = &value)
			{
				Delegates.glUniformMatrix2x4fv(location, count, transpose, value_ptr);
			}
		}
		
		public static unsafe void UniformMatrix2x4(Int32 location, Int32 count, Boolean transpose, Single* value)
		{
			Delegates.glUniformMatrix2x4fv(location, count, transpose, value);
		}

		/// <summary>
		/// 8 floats per matrix: 4 columns of 2.
		/// </summary>
		public static unsafe void UniformMatrix4x2(Int32 location, Int32 count, Boolean transpose, Single[] value)
		{
			fixed (Single* value_ptr = value)
			{
				Delegates.glUniformMatrix4x2fv(location, count, transpose, value_ptr);
			}
		}
		
		public static unsafe void UniformMatrix4x2(Int32 location, Int32 count, Boolean transpose, ref Single value)
		{
			fixed (Single* value_ptr = &value)
			{
				Delegates.glUniformMatrix4x2fv(location, count, transpose, value_ptr);
			}
		}
		
		public static unsafe void UniformMatrix4x2(Int32 location, Int32 count, Boolean transpose, Single* value)
		{
			Delegates.glUniformMatrix4x2fv(location, count, transpose, value);
		}

		/// <summary>
		/// 12 floats per matrix: 3 columns of 4.
		/// </summary>
		public static unsafe void UniformMatrix3x4(Int32 location, Int32 count, Boolean transpose, Single[] value)
		{
			fixed (Single* value_ptr = value)
			{
				Delegates.glUniformMatrix3x4fv(location, count, transpose, value_ptr);
			}
		}
		
		public static unsafe void UniformMatrix3x4(Int32 location, Int32 count, Boolean transpose, ref Single value)
		{
			fixed (Single* value_ptr = &value)
			{
				Delegates.glUniformMatrix3x4fv(location, count, transpose, value_ptr);
			}
		}
		
		public static unsafe void UniformMatrix3x4(Int32 location, Int32 count, Boolean transpose, Single* value)
		{
			Delegates.glUniformMatrix3x4fv(location, count, transpose, value);
		}

		/// <summary>
		/// 12 floats per matrix: 4 columns of 3.
		/// </summary>
		public static unsafe void UniformMatrix4x3(Int32 location, Int32 count, Boolean transpose, Single[] value)
		{
			fixed (Single* value_ptr = value)
			{
				Delegates.glUniformMatrix4x3fv(location, count, transpose, value_ptr);
			}
		}
		
		public static unsafe void UniformMatrix4x3(Int32 location, Int32 count, Boolean transpose, ref Single value)
		{
			fixed (Single* value_ptr = &value)
			{
				Delegates.glUniformMatrix4x3fv(location, count, transpose, value_ptr);
			}
		}
		
		public static unsafe void UniformMatrix4x3(Int32 location, Int32 count, Boolean transpose, Single* value)
		{
			Delegates.glUniformMatrix4x3fv(location, count, transpose, value);
		}

		/// <summary>
		/// A false return means the store's contents were lost while mapped and must be uploaded
		/// again.
		/// </summary>
		public static Boolean UnmapBuffer(BufferTarget target)
		{
			return Delegates.glUnmapBuffer(target);
		}
	
		/// <summary>
		/// Program 0 drops the current program.
		/// </summary>
		public static void UseProgram(UInt32 program)
		{
			Delegates.glUseProgram(program);
		}
	
		/// <summary>
		/// The result goes to the program's validation status and log rather than being returned.
		/// </summary>
		public static void ValidateProgram(UInt32 program)
		{
			Delegates.glValidateProgram(program);
		}

		/// <summary>
		/// Two-component vertices get z = 0 and w = 1.
		/// </summary>
		public static void Vertex2(Int16 x, Int16 y)
		{
			Delegates.glVertex2s(x, y);
		}
	
		public static unsafe void Vertex2(Int16* v)
		{
			Delegates.glVertex2sv(v);
		}
		
		public static unsafe void Vertex2(Int16[] v)
		{
			fixed (Int16* v_ptr = v)
			{
				Delegates.glVertex2sv(v_ptr);
			}
		}
		
		public static unsafe void Vertex2(ref Int16 v)
		{
			fixed (Int16* v_ptr = &v)
			{
				Delegates.glVertex2sv(v_ptr);
			}
		}
	
		public static void Vertex2(Int32 x, Int32 y)
		{
			Delegates.glVertex2i(x, y);
		}
	
		public static unsafe void Vertex2(Int32* v)
		{
			Delegates.glVertex2iv(v);
		}
		
		public static unsafe void Vertex2(Int32[] v)
		{
			fixed (Int32* v_ptr = v)
			{
				Delegates.glVertex2iv(v_ptr);
			}
		}
		
		public static unsafe void Vertex2(ref Int32 v)
		{
			fixed (Int32* v_ptr = &v)
			{
				Delegates.glVertex2iv(v_ptr);
			}
		}
		
		public static void Vertex2(Double x, Double y)
		{
			Delegates.glVertex2d(x, y);
		}
	
		public static unsafe void Vertex2(Double* v)
		{
			Delegates.glVertex2dv(v);
		}
		
		public static unsafe void Vertex2(Double[] v)
		{
			fixed (Double* v_ptr = v)
			{
				Delegates.glVertex2dv(v_ptr);
			}
		}
		
		public static unsafe void Vertex2(ref Double v)
		{
			fixed (Double* v_ptr = &v)
			{
				Delegates.glVertex2dv(v_ptr);
			}
		}

		public static void Vertex2(Single x, Single y)
		{
			Delegates.glVertex2f(x, y);
		}
	
		public static unsafe void Vertex2(Single* v)
		{
			Delegates.glVertex2fv(v);
		}
		
		public static unsafe void Vertex2(Single[] v)
		{
			fixed (Single* v_ptr = v)
			{
				Delegates.glVertex2fv(v_ptr);
			}
		}
		
		public static unsafe void Vertex2(ref Single v)
		{
			fixed (Single* v_ptr = &v)
			{
				Delegates.glVertex2fv(v_ptr);
			}
		}
		
		/// <summary>
		/// Three-component vertices get w = 1.
		/// </summary>
		public static void Vertex3(Int16 x, Int16 y, Int16 z)
		{
			Delegates.glVertex3s(x, y, z);
		}
	
		public static unsafe void Vertex3(Int16* v)
		{
			Delegates.glVertex3sv(v);
		}
		
		public static unsafe void Vertex3(Int16[] v)
		{
			fixed (Int16* v_ptr = v)
			{
				Delegates.glVertex3sv(v_ptr);
			}
		}
		
		public static unsafe void Vertex3(ref Int16 v)
		{
			fixed (Int16* v_ptr = &v)
			{
				Delegates.glVertex3sv(v_ptr);
			}
		}
	
		public static void Vertex3(Int32 x, Int32 y, Int32 z)
		{
			Delegates.glVertex3i(x, y, z);
		}
	
		public static unsafe void Vertex3(Int32* v)
		{
			Delegates.glVertex3iv(v);
		}
		
		public static unsafe void Vertex3(Int32[] v)
		{
			fixed (Int32* v_ptr = v)
			{
				Delegates.glVertex3iv(v_ptr);
			}
		}
		
		public static unsafe void Vertex3(ref Int32 v)
		{
			fixed (Int32* v_ptr = &v)
			{
				Delegates.glVertex3iv(v_ptr);
			}
		}
		
		public static void Vertex3(Double x, Double y, Double z)
		{
			Delegates.glVertex3d(x, y, z);
		}
	
		public static unsafe void Vertex3(Double* v)
		{
			Delegates.glVertex3dv(v);
		}
		
		public static unsafe void Vertex3(Double[] v)
		{
			fixed (Double* v_ptr = v)
			{
				Delegates.glVertex3dv(v_ptr);
			}
		}
		
		public static unsafe void Vertex3(ref Double v)
		{
			fixed (Double* v_ptr = &v)
			{
				Delegates.glVertex3dv(v_ptr);
			}
		}
		
		public static void Vertex3(Single x, Single y, Single z)
		{
			Delegates.glVertex3f(x, y, z);
		}
	
		public static unsafe void Vertex3(Single* v)
		{
			Delegates.glVertex3fv(v);
		}
		
		public static unsafe void Vertex3(Single[] v)
		{
			fixed (Single* v_ptr = v)
			{
				Delegates.glVertex3fv(v_ptr);
			}
		}
		
		public static unsafe void Vertex3(ref Single v)
		{
			fixed (Single* v_ptr = &v)
			{
				Delegates.glVertex3fv(v_ptr);
			}
		}
		
		public static void Vertex4(Int16 x, Int16 y, Int16 z, Int16 w)
		{
			Delegates.glVertex4s(x, y, z, w);
		}
	
		public static unsafe void Vertex4(Int16* v)
		{
			Delegates.glVertex4sv(v);
		}
		
		public static unsafe void Vertex4(Int16[] v)
		{
			fixed (Int16* v_ptr = v)
			{
				Delegates.glVertex4sv(v_ptr);
			}
		}
		
		public static unsafe void Vertex4(ref Int16 v)
		{
			fixed (Int16* v_ptr = &v)
			{
				Delegates.glVertex4sv(v_ptr);
			}
		}
	
		public static void Vertex4(Int32 x, Int32 y, Int32 z, Int32 w)
		{
			Delegates.glVertex4i(x, y, z, w);
		}
	
		public static unsafe void Vertex4(Int32* v)
		{
			Delegates.glVertex4iv(v);
		}
		
		public static unsafe void Vertex4(Int32[] v)
		{
			fixed (Int32* v_ptr = v)
			{
				Delegates.glVertex4iv(v_ptr);
			}
		}
		
		public static unsafe void Vertex4(ref Int32 v)
		{
			fixed (Int32* v_ptr = &v)
			{
				Delegates.glVertex4iv(v_ptr);
			}
		}
		
		public static void Vertex4(Double x, Double y, Double z, Double w)
		{
			Delegates.glVertex4d(x, y, z, w);
		}
	
		public static unsafe void Vertex4(Double* v)
		{
			Delegates.glVertex4dv(v);
		}
		
		public static unsafe void Vertex4(Double[] v)
		{
			fixed (Double* v_ptr = v)
			{
				Delegates.glVertex4dv(v_ptr);
			}
		}
		
		public static unsafe void Vertex4(ref Double v)
		{
			fixed (Double* v_ptr = &v)
			{
				Delegates.glVertex4dv(v_ptr);
			}
		}
		
		public static void Vertex4(Single x, Single y, Single z, Single w)
		{
			Delegates.glVertex4f(x, y, z, w);
		}
	
		public static unsafe void Vertex4(Single* v)
		{
			Delegates.glVertex4fv(v);
		}
		
		public static unsafe void Vertex4(Single[] v)
		{
			fixed (Single* v_ptr = v)
			{
				Delegates.glVertex4fv(v_ptr);
			}
		}
		
		public static unsafe void Vertex4(ref Single v)
		{
			fixed (Single* v_ptr = &v)
			{
				Delegates.glVertex4fv(v_ptr);
			}
		}

		/// <summary>
		/// Missing components are filled with 0 for y and z and 1 for w.
		/// </summary>
		public static void VertexAttrib1(UInt32 index, Single x)
		{
			Delegates.glVertexAttrib1f(index, x);
		}
	
		public static void VertexAttrib1(UInt32 index, Int16 x)
		{
			Delegates.glVertexAttrib1s(index, x);
		}
	
		public static void VertexAttrib1(UInt32 index, Double x)
		{
			Delegates.glVertexAttrib1d(index, x);
		}
	
		public static void VertexAttrib2(UInt32 index, Single x, Single y)
		{
			Delegates.glVertexAttrib2f(index, x, y);
		}
	
		public static void VertexAttrib2(UInt32 index, Int16 x, Int16 y)
		{
			Delegates.glVertexAttrib2s(index, x, y);
		}
	
		public static void VertexAttrib2(UInt32 index, Double x, Double y)
		{
			Delegates.glVertexAttrib2d(index, x, y);
		}
	
		public static void VertexAttrib3(UInt32 index, Single x, Single y, Single z)
		{
			Delegates.glVertexAttrib3f(index, x, y, z);
		}
	
		public static void VertexAttrib3(UInt32 index, Int16 x, Int16 y, Int16 z)
		{
			Delegates.glVertexAttrib3s(index, x, y, z);
		}
	
		public static void VertexAttrib3(UInt32 index, Double x, Double y, Double z)
		{
			Delegates.glVertexAttrib3d(index, x, y, z);
		}
	
		public static void VertexAttrib4(UInt32 index, Single x, Single y, Single z, Single w)
		{
			Delegates.glVertexAttrib4f(index, x, y, z, w);
		}
	
		public static void VertexAttrib4(UInt32 index, Int16 x, Int16 y, Int16 z, Int16 w)
		{
			Delegates.glVertexAttrib4s(index, x, y, z, w);
		}
	
		public static void VertexAttrib4(UInt32 index, Double x, Double y, Double z, Double w)
		{
			Delegates.glVertexAttrib4d(index, x, y, z, w);
		}
	
		/// <summary>
		/// Reads one value starting at v.
		/// </summary>
		public static unsafe void VertexAttrib1(UInt32 index, Single* v)
		{
			Delegates.glVertexAttrib1fv(index, v);
		}
	
		public static unsafe void VertexAttrib1(UInt32 index, Int16* v)
		{
			Delegates.glVertexAttrib1sv(index, v);
		}
	
		public static unsafe void VertexAttrib1(UInt32 index, Double* v)
		{
			Delegates.glVertexAttrib1dv(index, v);
		}
	
		public static unsafe void VertexAttrib2(UInt32 index, Single[] v)
		{
			fixed (Single* v_ptr = v)
			{
				Delegates.glVertexAttrib2fv(index, v_ptr);
			}
		}
		
		/// <summary>
		/// Reads two contiguous values starting at this reference.
		/// </summary>
		public static unsafe void VertexAttrib2(UInt32 index, ref Single v)
		{
			fixed (Single* v_ptr = &v)
			{
				Delegates.glVertexAttrib2fv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib2(UInt32 index, Single* v)
		{
			Delegates.glVertexAttrib2fv(index, v);
		}
	
		public static unsafe void VertexAttrib2(UInt32 index, Int16[] v)
		{
			fixed (Int16* v_ptr = v)
			{
				Delegates.glVertexAttrib2sv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib2(UInt32 index, ref Int16 v)
		{
			fixed (Int16* v_ptr = &v)
			{
				Delegates.glVertexAttrib2sv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib2(UInt32 index, Int16* v)
		{
			Delegates.glVertexAttrib2sv(index, v);
		}
	
		public static unsafe void VertexAttrib2(UInt32 index, Double[] v)
		{
			fixed (Double* v_ptr = v)
			{
				Delegates.glVertexAttrib2dv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib2(UInt32 index, ref Double v)
		{
			fixed (Double* v_ptr = &v)
			{
				Delegates.glVertexAttrib2dv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib2(UInt32 index, Double* v)
		{
			Delegates.glVertexAttrib2dv(index, v);
		}
	
		public static unsafe void VertexAttrib3(UInt32 index, Single[] v)
		{
			fixed (Single* v_ptr = v)
			{
				Delegates.glVertexAttrib3fv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib3(UInt32 index, ref Single v)
		{
			fixed (Single* v_ptr = &v)
			{
				Delegates.glVertexAttrib3fv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib3(UInt32 index, Single* v)
		{
			Delegates.glVertexAttrib3fv(index, v);
		}
	
		public static unsafe void VertexAttrib3(UInt32 index, Int16[] v)
		{
			fixed (Int16* v_ptr = v)
			{
				Delegates.glVertexAttrib3sv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib3(UInt32 index, ref Int16 v)
		{
			fixed (Int16* v_ptr = &v)
			{
				Delegates.glVertexAttrib3sv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib3(UInt32 index, Int16* v)
		{
			Delegates.glVertexAttrib3sv(index, v);
		}
	
		public static unsafe void VertexAttrib3(UInt32 index, Double[] v)
		{
			fixed (Double* v_ptr = v)
			{
				Delegates.glVertexAttrib3dv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib3(UInt32 index, ref Double v)
		{
			fixed (Double* v_ptr = &v)
			{
				Delegates.glVertexAttrib3dv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib3(UInt32 index, Double* v)
		{
			Delegates.glVertexAttrib3dv(index, v);
		}
	
		public static unsafe void VertexAttrib4(UInt32 index, Single[] v)
		{
			fixed (Single* v_ptr = v)
			{
				Delegates.glVertexAttrib4fv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, ref Single v)
		{
			fixed (Single* v_ptr = &v)
			{
				Delegates.glVertexAttrib4fv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, Single* v)
		{
			Delegates.glVertexAttrib4fv(index, v);
		}
	
		public static unsafe void VertexAttrib4(UInt32 index, Int16[] v)
		{
			fixed (Int16* v_ptr = v)
			{
				Delegates.glVertexAttrib4sv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, ref Int16 v)
		{
			fixed (Int16* v_ptr = &v)
			{
				Delegates.glVertexAttrib4sv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, Int16* v)
		{
			Delegates.glVertexAttrib4sv(index, v);
		}
	
		public static unsafe void VertexAttrib4(UInt32 index, Double[] v)
		{
			fixed (Double* v_ptr = v)
			{
				Delegates.glVertexAttrib4dv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, ref Double v)
		{
			fixed (Double* v_ptr = &v)
			{
				Delegates.glVertexAttrib4dv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, Double* v)
		{
			Delegates.glVertexAttrib4dv(index, v);
		}
	
		/// <summary>
		/// Unnormalised: integer values become floats unchanged, so 255 stays 255.0.
		/// </summary>
		public static unsafe void VertexAttrib4(UInt32 index, Int32[] v)
		{
			fixed (Int32* v_ptr = v)
			{
				Delegates.glVertexAttrib4iv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, ref Int32 v)
		{
			fixed (Int32* v_ptr = &v)
			{
				Delegates.glVertexAttrib4iv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, Int32* v)
		{
			Delegates.glVertexAttrib4iv(index, v);
		}
	
		public static unsafe void VertexAttrib4(UInt32 index, SByte[] v)
		{
			fixed (SByte* v_ptr = v)
			{
				Delegates.glVertexAttrib4bv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, ref SByte v)
		{
			fixed (SByte* v_ptr = &v)
			{
				Delegates.glVertexAttrib4bv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, SByte* v)
		{
			Delegates.glVertexAttrib4bv(index, v);
		}
	
		public static unsafe void VertexAttrib4(UInt32 index, Byte[] v)
		{
			fixed (Byte* v_ptr = v)
			{
				Delegates.glVertexAttrib4ubv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, ref Byte v)
		{
			fixed (Byte* v_ptr = &v)
			{
				Delegates.glVertexAttrib4ubv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, Byte* v)
		{
			Delegates.glVertexAttrib4ubv(index, v);
		}
	
		public static unsafe void VertexAttrib4(UInt32 index, UInt16[] v)
		{
			fixed (UInt16* v_ptr = v)
			{
				Delegates.glVertexAttrib4usv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, ref UInt16 v)
		{
			fixed (UInt16* v_ptr = &v)
			{
				Delegates.glVertexAttrib4usv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, UInt16* v)
		{
			Delegates.glVertexAttrib4usv(index, v);
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, UInt32[] v)
		{
			fixed (UInt32* v_ptr = v)
			{
				Delegates.glVertexAttrib4uiv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, ref UInt32 v)
		{
			fixed (UInt32* v_ptr = &v)
			{
				Delegates.glVertexAttrib4uiv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4(UInt32 index, UInt32* v)
		{
			Delegates.glVertexAttrib4uiv(index, v);
		}

		/// <summary>
		/// Normalises unsigned bytes into 0–1: 255 gives 1.0 and 128 about 0.502.
		/// </summary>
		public static void VertexAttrib4N(UInt32 index, Byte x, Byte y, Byte z, Byte w)
		{
			Delegates.glVertexAttrib4Nub(index, x, y, z, w);
		}
	
		public static unsafe void VertexAttrib4N(UInt32 index, SByte[] v)
		{
			fixed (SByte* v_ptr = v)
			{
				Delegates.glVertexAttrib4Nbv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4N(UInt32 index, ref SByte v)
		{
			fixed (SByte* v_ptr = &v)
			{
				Delegates.glVertexAttrib4Nbv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4N(UInt32 index, SByte* v)
		{
			Delegates.glVertexAttrib4Nbv(index, v);
		}
	
		public static unsafe void VertexAttrib4N(UInt32 index, Int16[] v)
		{
			fixed (Int16* v_ptr = v)
			{
				Delegates.glVertexAttrib4Nsv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4N(UInt32 index, ref Int16 v)
		{
			fixed (Int16* v_ptr = &v)
			{
				Delegates.glVertexAttrib4Nsv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4N(UInt32 index, Int16* v)
		{
			Delegates.glVertexAttrib4Nsv(index, v);
		}
	
		public static unsafe void VertexAttrib4N(UInt32 index, Int32[] v)
		{
			fixed (Int32* v_ptr = v)
			{
				Delegates.glVertexAttrib4Niv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4N(UInt32 index, ref Int32 v)
		{
			fixed (Int32* v_ptr = &v)
			{
				Delegates.glVertexAttrib4Niv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4N(UInt32 index, Int32* v)
		{
			Delegates.glVertexAttrib4Niv(index, v);
		}
	
		public static unsafe void VertexAttrib4N(UInt32 index, Byte[] v)
		{
			fixed (Byte* v_ptr = v)
			{
				Delegates.glVertexAttrib4Nubv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4N(UInt32 index, ref Byte v)
		{
			fixed (Byte* v_ptr = &v)
			{
				Delegates.glVertexAttrib4Nubv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4N(UInt32 index, Byte* v)
		{
			Delegates.glVertexAttrib4Nubv(index, v);
		}
	
		public static unsafe void VertexAttrib4N(UInt32 index, UInt16[] v)
		{
			fixed (UInt16* v_ptr = v)
			{
				Delegates.glVertexAttrib4Nusv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4N(UInt32 index, ref UInt16 v)
		{
			fixed (UInt16* v_ptr = &v)
			{
				Delegates.glVertexAttrib4Nusv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4N(UInt32 index, UInt16* v)
		{
			Delegates.glVertexAttrib4Nusv(index, v);
		}
	
		public static unsafe void VertexAttrib4N(UInt32 index, UInt32[] v)
		{
			fixed (UInt32* v_ptr = v)
			{
				Delegates.glVertexAttrib4Nuiv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4N(UInt32 index, ref UInt32 v)
		{
			fixed (UInt32* v_ptr = &v)
			{
				Delegates.glVertexAttrib4Nuiv(index, v_ptr);
			}
		}
		
		public static unsafe void VertexAttrib4N(UInt32 index, UInt32* v)
		{
			Delegates.glVertexAttrib4Nuiv(index, v);
		}

		/// <summary>
		/// With an array buffer bound, pointer is a byte offset into it; otherwise it is a client
		/// address that must stay valid while drawing.
		/// </summary>
		public static void VertexAttribPointer(UInt32 index, Int32 size, VertexAttribPointerType type, Boolean normalized, Int32 stride, IntPtr pointer)
		{
			Delegates.glVertexAttribPointer(index, size, type, normalized, stride, pointer);
		}
	
		/// <summary>
		/// The array stays pinned until another array is set for this index.
		/// </summary>
		public static void VertexAttribPointer<T>(UInt32 index, Int32 size, VertexAttribPointerType type, Boolean normalized, Int32 stride, T[] pointer) where T : struct
		{
			GCHandle pointer_ptr = GCHandle.Alloc(pointer, GCHandleType.Pinned);
			try
			{
				Delegates.glVertexAttribPointer(index, size, type, normalized, stride, pointer_ptr.AddrOfPinnedObject());
			}
			finally
			{
				// Keeps this handle for the attribute index and frees the one it replaces, because
				// GL reads the address during later draws.
				KeepVertexAttribPointer(index, pointer_ptr);
			}
		}
	
		public static void VertexAttribPointer<T>(UInt32 index, Int32 size, VertexAttribPointerType type, Boolean normalized, Int32 stride, T[,] pointer) where T : struct
		{
			GCHandle pointer_ptr = GCHandle.Alloc(pointer, GCHandleType.Pinned);
			try
			{
				Delegates.glVertexAttribPointer(index, size, type, normalized, stride, pointer_ptr.AddrOfPinnedObject());
			}
			finally
			{
				KeepVertexAttribPointer(index, pointer_ptr);
			}
		}
	
		public static void VertexAttribPointer<T>(UInt32 index, Int32 size, VertexAttribPointerType type, Boolean normalized, Int32 stride, T[,,] pointer) where T : struct
		{
			GCHandle pointer_ptr = GCHandle.Alloc(pointer, GCHandleType.Pinned);
			try
			{
				Delegates.glVertexAttribPointer(index, size, type, normalized, stride, pointer_ptr.AddrOfPinnedObject());
			}
			finally
			{
				KeepVertexAttribPointer(index, pointer_ptr);
			}
		}
	
		/// <summary>
		/// GCHandle.Alloc pins a boxed copy of pointer. The address given to native code is the
		/// box's, and it stays pinned until another array is set for this index.
		/// </summary>
		public static void VertexAttribPointer<T>(UInt32 index, Int32 size, VertexAttribPointerType type, Boolean normalized, Int32 stride, ref T pointer) where T : struct
		{
			GCHandle pointer_ptr = GCHandle.Alloc(pointer, GCHandleType.Pinned);
			try
			{
				Delegates.glVertexAttribPointer(index, size, type, normalized, stride, pointer_ptr.AddrOfPinnedObject());
				// Copies the box back; GL keeps reading the box, so later changes to the caller's
				// variable are not seen.
				pointer = (T)pointer_ptr.Target;
			}
			finally
			{
				KeepVertexAttribPointer(index, pointer_ptr);
			}
		}
	
		// Pins of attribute data last handed to native code, one per index, held until replaced.
		private static readonly Dictionary<UInt32, GCHandle> vertexAttribPointerHandles = new Dictionary<UInt32, GCHandle>();
	
		/// <summary>
		/// Each index holds its own handle: setting index 0, then 1, then 0 again frees only the
		/// first index-0 pin and leaves index 1 pinned.
		/// </summary>
		private static void KeepVertexAttribPointer(UInt32 index, GCHandle handle)
		{
			GCHandle old;
			// TryGetValue yields a default handle when the index is new, and its IsAllocated is
			// false, so nothing is freed.
			if (vertexAttribPointerHandles.TryGetValue(index, out old) && old.IsAllocated)
				old.Free();
			vertexAttribPointerHandles[index] = handle;
		}
	
		/// <summary>
		/// With an array buffer bound, pointer is a byte offset; otherwise it is a client address
		/// valid while drawing.
		/// </summary>
		public static void VertexPointer(Int32 size, VertexPointerType type, Int32 stride, IntPtr pointer)
		{
			Delegates.glVertexPointer(size, type, stride, pointer);
		}
	
		// Pin of the vertex array last handed to native code, held until it is replaced.
		private static GCHandle vertexPointerHandle;
	
		/// <summary>
		/// Allocates before freeing, as in KeepColorPointer, so passing the same array again keeps
		/// it pinned.
		/// </summary>
		private static void KeepVertexPointer(GCHandle handle)
		{
			if (vertexPointerHandle.IsAllocated)
				vertexPointerHandle.Free();
			vertexPointerHandle = handle;
		}
	
		/// <summary>
		/// The array stays pinned until another array replaces it.
		/// </summary>
		public static void VertexPointer<T>(Int32 size, VertexPointerType type, Int32 stride, T[] pointer) where T : struct
		{
			GCHandle pointer_ptr = GCHandle.Alloc(pointer, GCHandleType.Pinned);
			try
			{
				Delegates.glVertexPointer(size, type, stride, pointer_ptr.AddrOfPinnedObject());
			}
			finally
			{
				// Keeps the handle pinned for later draws and releases the previous vertex array's
				// pin.
				KeepVertexPointer(pointer_ptr);
			}
		}
	
		public static void VertexPointer<T>(Int32 size, VertexPointerType type, Int32 stride, T[,] pointer) where T : struct
		{
			GCHandle pointer_ptr = GCHandle.Alloc(pointer, GCHandleType.Pinned);
			try
			{
				Delegates.glVertexPointer(size, type, stride, pointer_ptr.AddrOfPinnedObject());
			}
			finally
			{
				KeepVertexPointer(pointer_ptr);
			}
		}
	
		public static void VertexPointer<T>(Int32 size, VertexPointerType type, Int32 stride, T[,,] pointer) where T : struct
		{
			GCHandle pointer_ptr = GCHandle.Alloc(pointer, GCHandleType.Pinned);
			try
			{
				Delegates.glVertexPointer(size, type, stride, pointer_ptr.AddrOfPinnedObject());
			}
			finally
			{
				KeepVertexPointer(pointer_ptr);
			}
		}
	
		/// <summary>
		/// GCHandle.Alloc pins a boxed copy of pointer, which stays pinned until another array replaces it.
		/// </summary>
		public static void VertexPointer<T>(Int32 size, VertexPointerType type, Int32 stride, ref T pointer) where T : struct
		{
			GCHandle pointer_ptr = GCHandle.Alloc(pointer, GCHandleType.Pinned);
			try
			{
				Delegates.glVertexPointer(size, type, stride, pointer_ptr.AddrOfPinnedObject());
				// Copies the box back; GL keeps the box's address, not the caller's variable.
				pointer = (T)pointer_ptr.Target;
			}
			finally
			{
				KeepVertexPointer(pointer_ptr);
			}
		}

		/// <summary>
		/// Maps normalised device x from -1 to 1 onto x to x + width: with x = 0 and width = 800,
		/// -1 lands at 0 and 1 at 800.
		/// </summary>
		public static void Viewport(Int32 x, Int32 y, Int32 width, Int32 height)
		{
			Delegates.glViewport(x, y, width, height);
		}

		/// <summary>
		/// Sets the raster position directly in window coordinates, with z = 0, without passing
		/// through the modelview or projection matrices.
		/// </summary>
		public static void WindowPos2(Int16 x, Int16 y)
		{
			Delegates.glWindowPos2s(x, y);
		}
	
		public static void WindowPos2(Int32 x, Int32 y)
		{
			Delegates.glWindowPos2i(x, y);
		}
	
		public static void WindowPos2(Single x, Single y)
		{
			Delegates.glWindowPos2f(x, y);
		}
	
		public static void WindowPos2(Double x, Double y)
		{
			Delegates.glWindowPos2d(x, y);
		}
	
		public static unsafe void WindowPos2(Int16[] v)
		{
			fixed (Int16* v_ptr = v)
			{
				Delegates.glWindowPos2sv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos2(ref Int16 v)
		{
			fixed (Int16* v_ptr = &v)
			{
				Delegates.glWindowPos2sv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos2(Int16* v)
		{
			Delegates.glWindowPos2sv(v);
		}
	
		public static unsafe void WindowPos2(Int32[] v)
		{
			fixed (Int32* v_ptr = v)
			{
				Delegates.glWindowPos2iv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos2(ref Int32 v)
		{
			fixed (Int32* v_ptr = &v)
			{
				Delegates.glWindowPos2iv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos2(Int32* v)
		{
			Delegates.glWindowPos2iv(v);
		}
	
		public static unsafe void WindowPos2(Single[] v)
		{
			fixed (Single* v_ptr = v)
			{
				Delegates.glWindowPos2fv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos2(ref Single v)
		{
			fixed (Single* v_ptr = &v)
			{
				Delegates.glWindowPos2fv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos2(Single* v)
		{
			Delegates.glWindowPos2fv(v);
		}
	
		public static unsafe void WindowPos2(Double[] v)
		{
			fixed (Double* v_ptr = v)
			{
				Delegates.glWindowPos2dv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos2(ref Double v)
		{
			fixed (Double* v_ptr = &v)
			{
				Delegates.glWindowPos2dv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos2(Double* v)
		{
			Delegates.glWindowPos2dv(v);
		}
	
		/// <summary>
		/// Sets the raster position in window coordinates, with z taken as a depth value.
		/// </summary>
		public static void WindowPos3(Int16 x, Int16 y, Int16 z)
		{
			Delegates.glWindowPos3s(x, y, z);
		}
	
		public static void WindowPos3(Int32 x, Int32 y, Int32 z)
		{
			Delegates.glWindowPos3i(x, y, z);
		}
	
		public static void WindowPos3(Single x, Single y, Single z)
		{
			Delegates.glWindowPos3f(x, y, z);
		}
	
		public static void WindowPos3(Double x, Double y, Double z)
		{
			Delegates.glWindowPos3d(x, y, z);
		}
	
		public static unsafe void WindowPos3(Int16[] v)
		{
			fixed (Int16* v_ptr = v)
			{
				Delegates.glWindowPos3sv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos3(ref Int16 v)
		{
			fixed (Int16* v_ptr = &v)
			{
				Delegates.glWindowPos3sv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos3(Int16* v)
		{
			Delegates.glWindowPos3sv(v);
		}
	
		public static unsafe void WindowPos3(Int32[] v)
		{
			fixed (Int32* v_ptr = v)
			{
				Delegates.glWindowPos3iv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos3(ref Int32 v)
		{
			fixed (Int32* v_ptr = &v)
			{
				Delegates.glWindowPos3iv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos3(Int32* v)
		{
			Delegates.glWindowPos3iv(v);
		}
	
		public static unsafe void WindowPos3(Single[] v)
		{
			fixed (Single* v_ptr = v)
			{
				Delegates.glWindowPos3fv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos3(ref Single v)
		{
			fixed (Single* v_ptr = &v)
			{
				Delegates.glWindowPos3fv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos3(Single* v)
		{
			Delegates.glWindowPos3fv(v);
		}
	
		public static unsafe void WindowPos3(Double[] v)
		{
			fixed (Double* v_ptr = v)
			{
				Delegates.glWindowPos3dv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos3(ref Double v)
		{
			fixed (Double* v_ptr = &v)
			{
				Delegates.glWindowPos3dv(v_ptr);
			}
		}
		
		public static unsafe void WindowPos3(Double* v)
		{
			Delegates.glWindowPos3dv(v);
		}
	}
}
