/*
 * Stand-in for the Windows calls that make, bind and swap an OpenGL context and build font
 * display lists (opengl32 wgl*, gdi32 ChoosePixelFormat/SetPixelFormat/SwapBuffers/CreateFont/
 * SelectObject, user32 GetDC/ReleaseDC/GetKeyState, kernel32 LoadLibrary), written over GLX and
 * Xlib for Mono on X11. Dravirix.dll.config maps the Windows names here.
 *
 * Under Mono a control's handle is its X window id, so a "device context" is that window and a
 * "rendering context" is a GLXContext. The stand-in talks to the X server through its own
 * display connection (DISPLAY), which reaches the same windows as Mono's.
 */
#include <X11/Xlib.h>
#include <X11/Xutil.h>
#include <X11/keysym.h>
#include <GL/gl.h>
#include <GL/glx.h>
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* A logical font from CreateFont. */
typedef struct
{
	int height;
	int weight;
	int italic;
	char face[64];
} LogicalFont;

/* Which font is selected into which device context (window). */
typedef struct
{
	Window dc;
	LogicalFont *font;
} Selection;

/* Metrics of one outline glyph, laid out as the Windows GLYPHMETRICSFLOAT. */
typedef struct
{
	float blackBoxX, blackBoxY;
	float originX, originY;
	float cellIncX, cellIncY;
} GlyphMetricsFloat;

static Display *myDisplay;
static Selection mySelections[64];

static Display *display(void)
{
	if (!myDisplay)
		myDisplay = XOpenDisplay(NULL);
	return myDisplay;
}

/* The GLX description of the visual the window was created with, or NULL. */
static XVisualInfo *window_visual(Window window)
{
	XWindowAttributes attributes;
	XVisualInfo pattern;
	int count;
	if (!display() || !XGetWindowAttributes(myDisplay, window, &attributes))
		return NULL;
	pattern.visualid = XVisualIDFromVisual(attributes.visual);
	return XGetVisualInfo(myDisplay, VisualIDMask, &pattern, &count);
}

void *GetDC(void *hwnd)
{
	return hwnd;
}

int ReleaseDC(void *hwnd, void *hdc)
{
	return hwnd == hdc ? 1 : 0;
}

/* The window's pixel format is its X visual; format 1 stands for it. */
int ChoosePixelFormat(void *hdc, const void *descriptor)
{
	XVisualInfo *info = window_visual((Window)(uintptr_t)hdc);
	int useGL = 0;
	if (info)
	{
		glXGetConfig(myDisplay, info, GLX_USE_GL, &useGL);
		XFree(info);
	}
	return useGL ? 1 : 0;
}

/* The visual is fixed when an X window is created, so this only checks it suits GL. */
int SetPixelFormat(void *hdc, int format, const void *descriptor)
{
	return format == 1 && ChoosePixelFormat(hdc, descriptor) == 1;
}

void *wglCreateContext(void *hdc)
{
	XVisualInfo *info = window_visual((Window)(uintptr_t)hdc);
	GLXContext context;
	if (!info)
		return NULL;
	context = glXCreateContext(myDisplay, info, NULL, True);
	XFree(info);
	return context;
}

int wglDeleteContext(void *hglrc)
{
	if (!hglrc || !display())
		return 0;
	glXDestroyContext(myDisplay, (GLXContext)hglrc);
	return 1;
}

int wglMakeCurrent(void *hdc, void *hglrc)
{
	if (!display())
		return 0;
	if (!hglrc)
		return glXMakeCurrent(myDisplay, None, NULL);
	return glXMakeCurrent(myDisplay, (GLXDrawable)(uintptr_t)hdc, (GLXContext)hglrc);
}

void *wglGetCurrentContext(void)
{
	return glXGetCurrentContext();
}

void *wglGetCurrentDC(void)
{
	return (void *)(uintptr_t)glXGetCurrentDrawable();
}

int SwapBuffers(void *hdc)
{
	if (!display())
		return 0;
	glXSwapBuffers(myDisplay, (GLXDrawable)(uintptr_t)hdc);
	XFlush(myDisplay);
	return 1;
}

void *CreateFont(int height, int width, int escapement, int orientation, int weight, unsigned italic,
	unsigned underline, unsigned strikeOut, unsigned charSet, unsigned outputPrecision, unsigned clipPrecision,
	unsigned quality, unsigned pitchAndFamily, const char *face)
{
	LogicalFont *font = calloc(1, sizeof(LogicalFont));
	font->height = height < 0 ? -height : height;
	font->weight = weight;
	font->italic = italic != 0;
	if (face)
		strncpy(font->face, face, sizeof(font->face) - 1);
	return font;
}

void *SelectObject(void *hdc, void *object)
{
	int i, free_slot = -1;
	for (i = 0; i < 64; i++)
	{
		if (mySelections[i].dc == (Window)(uintptr_t)hdc)
		{
			void *previous = mySelections[i].font;
			mySelections[i].font = object;
			return previous;
		}
		if (free_slot < 0 && !mySelections[i].dc)
			free_slot = i;
	}
	if (free_slot >= 0)
	{
		mySelections[free_slot].dc = (Window)(uintptr_t)hdc;
		mySelections[free_slot].font = object;
	}
	return NULL;
}

/*
 * Loads the X core font closest to the font selected into the DC: the face by name, then any
 * face of that pixel size, then the server's "fixed".
 */
static XFontStruct *selected_x_font(void *hdc)
{
	LogicalFont *font = NULL;
	XFontStruct *result = NULL;
	char name[256], face[64];
	int i, size;
	for (i = 0; i < 64; i++)
		if (mySelections[i].dc == (Window)(uintptr_t)hdc)
			font = mySelections[i].font;
	if (!display())
		return NULL;
	if (font)
	{
		const char *weight = font->weight >= 600 ? "bold" : "medium";
		size = font->height > 0 ? font->height : 12;
		for (i = 0; font->face[i] && i < 63; i++)
			face[i] = tolower((unsigned char)font->face[i]);
		face[i] = 0;
		snprintf(name, sizeof(name), "-*-%s-%s-%s-*-*-%d-*-*-*-*-*-iso8859-1", face, weight, font->italic ? "i" : "r", size);
		result = XLoadQueryFont(myDisplay, name);
		if (!result)
		{
			snprintf(name, sizeof(name), "-*-*-%s-r-*-*-%d-*-*-*-*-*-iso8859-1", weight, size);
			result = XLoadQueryFont(myDisplay, name);
		}
	}
	if (!result)
		result = XLoadQueryFont(myDisplay, "fixed");
	return result;
}

int wglUseFontBitmaps(void *hdc, unsigned first, unsigned count, unsigned listBase)
{
	XFontStruct *font = selected_x_font(hdc);
	if (!font)
		return 0;
	glXUseXFont(font->fid, first, count, listBase);
	XFreeFont(myDisplay, font);
	return 1;
}

/*
 * GLX has no outline fonts, so each glyph is traced from the X font's bitmap: every run of set
 * pixels in a row becomes a rectangle (a quad for polygons, a line loop for lines), in em units
 * with the baseline at y = 0. Each list then moves x on by the glyph's cell increment.
 */
int wglUseFontOutlines(void *hdc, unsigned first, unsigned count, unsigned listBase, float deviation,
	float extrusion, int format, GlyphMetricsFloat *metrics)
{
	XFontStruct *font = selected_x_font(hdc);
	Window root;
	Pixmap pixmap;
	GC gc;
	XImage *image;
	unsigned c;
	int width, height;
	float em;
	if (!font)
		return 0;
	root = DefaultRootWindow(myDisplay);
	width = font->max_bounds.rbearing - font->min_bounds.lbearing + 2;
	height = font->ascent + font->descent;
	em = (float)height;
	pixmap = XCreatePixmap(myDisplay, root, width, height, 1);
	gc = XCreateGC(myDisplay, pixmap, 0, NULL);
	XSetFont(myDisplay, gc, font->fid);

	for (c = first; c < first + count; c++)
	{
		XCharStruct box = font->max_bounds;
		char text = (char)c;
		int x, y, run, left = -font->min_bounds.lbearing;
		XTextExtents(font, &text, 1, &x, &y, &run, &box);
		XSetForeground(myDisplay, gc, 0);
		XFillRectangle(myDisplay, pixmap, gc, 0, 0, width, height);
		XSetForeground(myDisplay, gc, 1);
		XDrawString(myDisplay, pixmap, gc, left, font->ascent, &text, 1);
		image = XGetImage(myDisplay, pixmap, 0, 0, width, height, 1, XYPixmap);

		glNewList(listBase + (c - first), GL_COMPILE);
		for (y = 0; y < height; y++)
		{
			for (x = 0; x < width; x = run)
			{
				float x0, x1, y0, y1;
				for (run = x; run < width && XGetPixel(image, run, y); run++)
					;
				if (run == x)
				{
					run = x + 1;
					continue;
				}
				x0 = (x - left) / em;
				x1 = (run - left) / em;
				y1 = (font->ascent - y) / em;
				y0 = y1 - 1 / em;
				glBegin(format == 1 ? GL_QUADS : GL_LINE_LOOP);
				glNormal3f(0, 0, 1);
				glVertex3f(x0, y0, 0);
				glVertex3f(x1, y0, 0);
				glVertex3f(x1, y1, 0);
				glVertex3f(x0, y1, 0);
				glEnd();
			}
		}
		glTranslatef(box.width / em, 0, 0);
		glEndList();
		XDestroyImage(image);

		if (metrics)
		{
			GlyphMetricsFloat *m = &metrics[c - first];
			m->blackBoxX = (box.rbearing - box.lbearing) / em;
			m->blackBoxY = (box.ascent + box.descent) / em;
			m->originX = box.lbearing / em;
			m->originY = box.ascent / em;
			m->cellIncX = box.width / em;
			m->cellIncY = 0;
		}
	}

	XFreeGC(myDisplay, gc);
	XFreePixmap(myDisplay, pixmap);
	XFreeFont(myDisplay, font);
	return 1;
}

/* Windows virtual-key code to X key symbol, for the keys Windows numbers as ASCII and the modifiers. */
static KeySym virtual_key_symbol(int vk)
{
	if (vk >= 'A' && vk <= 'Z')
		return XK_a + (vk - 'A');
	if (vk >= '0' && vk <= '9')
		return XK_0 + (vk - '0');
	switch (vk)
	{
	case 0x10: return XK_Shift_L;
	case 0x11: return XK_Control_L;
	case 0x12: return XK_Alt_L;
	case 0x20: return XK_space;
	case 0x25: return XK_Left;
	case 0x26: return XK_Up;
	case 0x27: return XK_Right;
	case 0x28: return XK_Down;
	}
	return NoSymbol;
}

short GetKeyState(int vk)
{
	char keys[32];
	KeySym symbol = virtual_key_symbol(vk);
	KeyCode code;
	if (symbol == NoSymbol || !display())
		return 0;
	code = XKeysymToKeycode(myDisplay, symbol);
	XQueryKeymap(myDisplay, keys);
	return code && (keys[code / 8] & (1 << (code % 8))) ? (short)0x8000 : 0;
}

/* Loads a library by its Windows name, as the dllmap maps the GL libraries. */
void *LoadLibrary(const char *name)
{
	if (name && strcasecmp(name, "opengl32.dll") == 0)
		return dlopen("libGL.so.1", RTLD_NOW | RTLD_GLOBAL);
	if (name && strcasecmp(name, "glu32.dll") == 0)
		return dlopen("libGLU.so.1", RTLD_NOW | RTLD_GLOBAL);
	return name ? dlopen(name, RTLD_NOW | RTLD_GLOBAL) : NULL;
}
