/*
 * Caches one text writer per device context, font and kind, and draws strings as OpenGL
 * display-list calls in either bitmap or extruded polygon glyph form. GetBitmapWriter and
 * GetOutlineWriter search a static list shared by both kinds, and construct and register a new
 * writer only when no writer of that kind matches. Construction reserves the display lists,
 * selects into the context a GDI font built from the font's family, bold and italic flags, and has
 * WGL fill the lists with glyphs. This makes construction depend on the context's GL state. Write
 * then steps through the string, moving each glyph along X from the given location.
 */
using System;
using System.Collections.Generic;
using Dravirix.Drawing;
using Dravirix.Math;
using Dravirix.Windows.GDI;

namespace Dravirix.OpenGL
{
    /// <summary>
    /// Base for cached glyph-list writers. Each instance owns 256 consecutive display lists,
    /// indexed by character code from myFontBaseList. Characters above 255 have no glyph and are
    /// left out.
    /// </summary>
    public abstract class TextWriter
    {
        internal IntPtr myDeviceContext = IntPtr.Zero;
        internal System.Drawing.Font myFont = null;
        /// <summary>
        /// Zero until the constructor reserves the lists; a character's list is this base plus its
        /// code.
        /// </summary>
        internal uint myFontBaseList = 0;

        /// <summary>
        /// Only Add is called on this list, so a created writer stays cached and is returned for
        /// every later matching request.
        /// </summary>
        private static List<TextWriter> myPrinters = new List<TextWriter>();
        public abstract void Write(string text, double scale, Vector3 location);

        /// <summary>
        /// Private, so only the nested writer classes can derive from it.
        /// </summary>
        private TextWriter(IntPtr deviceContext, System.Drawing.Font font)
        {
            myDeviceContext = deviceContext;
            myFont = font;
            myFontBaseList = GL.GenLists(256);
        }

        public static TextWriter GetBitmapWriter(IntPtr deviceContext, System.Drawing.Font font)
        {
            foreach(TextWriter textWriter in myPrinters)
            {
                if (textWriter is BitmapTextWriter)
                {
                    // The handle is compared by value and the font with Equals, so an equal Font
                    // object reuses the same writer.
                    if (textWriter.myDeviceContext == deviceContext && textWriter.myFont.Equals(font))
                    {
                        return textWriter;
                    }
                }
            }

            TextWriter result = new BitmapTextWriter(deviceContext, font);
            myPrinters.Add(result);
            return result;
        }

        public static TextWriter GetOutlineWriter(IntPtr deviceContext, System.Drawing.Font font)
        {
            foreach (TextWriter textWriter in myPrinters)
            {
                if (textWriter is OutlineTextWriter)
                {
                    if (textWriter.myDeviceContext == deviceContext && textWriter.myFont.Equals(font))
                    {
                        return textWriter;
                    }
                }
            }

            TextWriter result = new OutlineTextWriter(deviceContext, font);
            myPrinters.Add(result);
            return result;
        }

        private class BitmapTextWriter : TextWriter
        {
            public BitmapTextWriter(IntPtr deviceContext, System.Drawing.Font font)
                : base(deviceContext, font)
            {
                FontWeight fontWeight = FontWeight.Normal;
                uint italic = 0;

                if (myFont.Bold)
                {
                    fontWeight = FontWeight.Bold;
                }

                if (myFont.Italic)
                {
                    italic = 1;
                }

                // A height of -12 asks GDI for a character height of 12 logical units.
                IntPtr hFont = GDI32.CreateFont(-12, 0, 0, 0, fontWeight, italic, 0, 0, CharacterSet.Ansi, OutputPrecision.TrueType, ClipPrecision.Default, OutputQuality.AntiAliased, FontPitchAndFamily.FamilyDontCare, myFont.FontFamily.Name);
                GDI32.SelectObject(myDeviceContext, hFont);
                WGL.UseFontBitmaps(myDeviceContext, 0, 255, myFontBaseList);
            }

            public override void Write(string text, double scale, Vector3 location)
            {
                GL.PushMatrix();
                // Saves the list base state so that PopAttrib restores it after the glyph calls.
                GL.PushAttrib(AttribMask.ListBit);

                double xOffset = 0;
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] > 255)
                        continue;
                    Vector3 textLocation = new Vector3(location.X + xOffset, location.Y, location.Z);
                    // Every glyph advances by the same 12 units, whatever the character; with
                    // scale 2 each glyph starts 24 units after the one before.
                    float width = 12;

                    GL.PushMatrix();
                    // Each glyph gets its own pushed matrix, so translations do not add up across
                    // characters.
                    GL.Translate(textLocation.X, textLocation.Y, textLocation.Z);
                    GL.CallList(myFontBaseList + text[i]);
                    xOffset += width * scale;
                    GL.PopMatrix();
                }

                GL.PopAttrib();
                GL.PopMatrix();
            }
        }

        private class OutlineTextWriter : TextWriter
        {
            private GLYPHMETRICSFLOAT[] gmf;

            public OutlineTextWriter(IntPtr deviceContext, System.Drawing.Font font)
                : base(deviceContext, font)
            {
                FontWeight fontWeight = FontWeight.Normal;
                uint italic = 0;

                if (myFont.Bold)
                {
                    fontWeight = FontWeight.Bold;
                }

                if (myFont.Italic)
                {
                    italic = 1;
                }

                IntPtr hFont = GDI32.CreateFont(-12, 0, 0, 0, fontWeight, italic, 0, 0, CharacterSet.Ansi, OutputPrecision.TrueType, ClipPrecision.Default, OutputQuality.AntiAliased, FontPitchAndFamily.FamilyDontCare, myFont.FontFamily.Name);
                GDI32.SelectObject(myDeviceContext, hFont);

                // One metrics entry per character code 0 to 255. Write leaves out characters
                // outside that range.
                gmf = new GLYPHMETRICSFLOAT[256];
                // The 0.2 extrusion gives the polygon glyphs depth, and gmf receives each glyph's
                // metrics for Write's spacing.
                WGL.UseFontOutlines(myDeviceContext, 0, 255, myFontBaseList, 0.0f, 0.2f, FontFormat.Polygons, gmf);
            }

            public override void Write(string text, double scale, Vector3 location)
            {
                GL.PushMatrix();
                GL.PushAttrib(AttribMask.ListBit);

                double xOffset = 0;
                for (int i = 0; i < text.Length; i++)
                {
                    if (text[i] > 255)
                        continue;
                    Vector3 textLocation = new Vector3(location.X + xOffset, location.Y, location.Z);
                    // Advance comes from that glyph's own metrics; with gmfCellIncX 0.6 and scale
                    // 2 the next glyph starts 1.2 units further on.
                    float length = gmf[text[i]].gmfCellIncX;

                    GL.PushMatrix();
                    GL.Translate(textLocation.X, textLocation.Y, textLocation.Z);
                    // Scaling after the translate enlarges the glyph about its own origin, leaving
                    // its placement unscaled.
                    GL.Scale(scale, scale, scale);
                    GL.CallList(myFontBaseList + text[i]);
                    xOffset += length * scale;
                    GL.PopMatrix();
                }

                GL.PopAttrib();
                GL.PopMatrix();
            }
        }
    }
}
