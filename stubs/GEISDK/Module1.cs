// Stand-in for the native dewarping SDK that the wrapper calls. It does no dewarping: it keeps the
// view settings, scales the frame it is given (nearest pixel) and writes those settings on it in
// one line, so a person sees what reached it. The short entry point names are the SDK's own.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

public static unsafe class Module1
{
    private class Api
    {
        public int WallAngle;
        public View View;
        public byte[] Frame;
        public int Width, Height, Stride;
        public IntPtr Buffer;
        public int BufferSize;
    }

    private class View
    {
        public int ViewType = 1;
        public float Pan = 90, Tilt = 0, Zoom = 180;
        public Api Api;
        public IntPtr Window;
        public bool LeftDown;
        public int X, Y;
    }

    private static T Of<T>(IntPtr state) where T : class
    {
        return GCHandle.FromIntPtr(state).Target as T;
    }

    public static void* @new(ulong size)
    {
        IntPtr block = Marshal.AllocHGlobal((IntPtr)(long)size);
        for (ulong i = 0; i < size; i++)
            ((byte*)block)[i] = 0;
        return (void*)block;
    }

    public static void delete(void* block, ulong size)
    {
        Marshal.FreeHGlobal((IntPtr)block);
    }

    public static CGEIAPIDirect* bao(CGEIAPIDirect* api)
    {
        api->State = GCHandle.ToIntPtr(GCHandle.Alloc(new Api()));
        return api;
    }

    public static CGEIViewDirect* ban(CGEIViewDirect* view)
    {
        view->State = GCHandle.ToIntPtr(GCHandle.Alloc(new View()));
        return view;
    }

    public static void bam(CGEIAPIDirect* api, CGEIViewDirect* view)
    {
        Api a = Of<Api>(api->State);
        a.View = Of<View>(view->State);
        a.View.Api = a;
    }

    public static void bak(CGEIAPIDirect* api, CGEIViewDirect* view)
    {
        Api a = Of<Api>(api->State);
        if (a.View != null)
            a.View.Api = null;
        a.View = null;
    }

    public static void baj(CGEIAPIDirect* api)
    {
        Api a = Of<Api>(api->State);
        if (a.Buffer != IntPtr.Zero)
            Marshal.FreeHGlobal(a.Buffer);
        GCHandle.FromIntPtr(api->State).Free();
        api->State = IntPtr.Zero;
    }

    public static void bai(CGEIViewDirect* view)
    {
        GCHandle.FromIntPtr(view->State).Free();
        view->State = IntPtr.Zero;
    }

    public static void bah(CGEIViewDirect* view, uint window)
    {
        Of<View>(view->State).Window = (IntPtr)(int)window;
    }

    public static void bal(CGEIViewDirect* view)
    {
        Of<View>(view->State).Window = IntPtr.Zero;
    }

    public static void bae(int* major, int* minor, int* subMinor, short* isBeta)
    {
        *major = 0;
        *minor = 9;
        *subMinor = 1;
        *isBeta = 1;
    }

    public static void azz(CGEIAPIDirect* api, int degrees)
    {
        Of<Api>(api->State).WallAngle = degrees;
    }

    public static void azy(CGEIAPIDirect* api, int* degrees)
    {
        *degrees = Of<Api>(api->State).WallAngle;
    }

    public static void azv(CGEIViewDirect* view, int viewType)
    {
        Of<View>(view->State).ViewType = viewType;
    }

    public static void baf(CGEIViewDirect* view, float pan, float tilt, float zoom)
    {
        View v = Of<View>(view->State);
        v.Pan = pan;
        v.Tilt = tilt;
        v.Zoom = zoom;
    }

    public static void bag(CGEIViewDirect* view, float* pan, float* tilt, float* zoom)
    {
        View v = Of<View>(view->State);
        *pan = v.Pan;
        *tilt = v.Tilt;
        *zoom = v.Zoom;
    }

    public static void azt(CGEIViewDirect* view, byte state, int x, int y)
    {
        View v = Of<View>(view->State);
        v.LeftDown = state != 0;
        v.X = x;
        v.Y = y;
    }

    public static void azs(CGEIViewDirect* view, byte state, int x, int y)
    {
    }

    /// <summary>A left drag turns the view: pan follows the horizontal move, tilt the vertical.</summary>
    public static void azu(CGEIViewDirect* view, int x, int y)
    {
        View v = Of<View>(view->State);
        if (!v.LeftDown)
            return;
        v.Pan = (v.Pan + (x - v.X) * 0.25f + 360) % 360;
        v.Tilt = Math.Max(-90, Math.Min(90, v.Tilt + (y - v.Y) * 0.25f));
        v.X = x;
        v.Y = y;
    }

    /// <summary>The wheel zooms: one notch (120) narrows the field of view by 10 degrees.</summary>
    public static void azr(CGEIViewDirect* view, int change)
    {
        View v = Of<View>(view->State);
        v.Zoom = Math.Max(10, Math.Min(180, v.Zoom - change / 12f));
    }

    public static void bab(CGEIViewDirect* view, byte* src, uint srcSize, uint srcWidth, uint srcStride, uint srcHeight, uint bufferType,
        byte* dest, uint destWidth, uint destStride, uint destHeight, uint quality)
    {
        using (Bitmap bmp = Picture(Of<View>(view->State), src, (int)srcWidth, (int)srcStride, (int)srcHeight, (int)destWidth, (int)destHeight))
        {
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            for (int y = 0; y < bmp.Height; y++)
                Buffer.MemoryCopy((byte*)data.Scan0 + (long)y * data.Stride, dest + (long)y * destStride, destStride, bmp.Width * 3);
            bmp.UnlockBits(data);
        }
    }

    public static void azx(CGEIAPIDirect* api, byte* channel1, byte* channel2, byte* channel3, uint size, uint width, uint stride, uint height,
        uint bufferType, int copy, ulong timestamp)
    {
        Api a = Of<Api>(api->State);
        // Without a copy the SDK may only read the frame during this call, so it is drawn now
        // and Paint has nothing to draw again.
        Keep(a, channel1, (int)width, (int)stride, (int)height);
        if (a.View != null)
            Draw(a.View);
        if (copy == 0)
            a.Frame = null;
    }

    public static void azw(CGEIViewDirect* view)
    {
        Draw(Of<View>(view->State));
    }

    public static void baa(CGEIAPIDirect* api, byte** buffer, int minSize)
    {
        Api a = Of<Api>(api->State);
        if (a.BufferSize < minSize)
        {
            if (a.Buffer != IntPtr.Zero)
                Marshal.FreeHGlobal(a.Buffer);
            a.Buffer = Marshal.AllocHGlobal(minSize);
            a.BufferSize = minSize;
        }
        *buffer = (byte*)a.Buffer;
    }

    /// <summary>The buffer holds RGB pixels, three bytes each, rows without padding.</summary>
    public static void bad(CGEIAPIDirect* api, int width, int height, ulong timestamp, byte* metaData, int metaDataSize, int metaDataType)
    {
        Api a = Of<Api>(api->State);
        Keep(a, (byte*)a.Buffer, width, width * 3, height);
        for (int i = 0; i < a.Frame.Length; i += 3)
        {
            byte red = a.Frame[i];
            a.Frame[i] = a.Frame[i + 2];
            a.Frame[i + 2] = red;
        }
    }

    /// <summary>The buffer holds a JPEG file.</summary>
    public static void bac(CGEIAPIDirect* api, ulong timestamp)
    {
        Api a = Of<Api>(api->State);
        using (var stream = new System.IO.UnmanagedMemoryStream((byte*)a.Buffer, a.BufferSize))
        using (var image = new Bitmap(stream))
        using (var bgr = image.Clone(new Rectangle(0, 0, image.Width, image.Height), PixelFormat.Format24bppRgb))
        {
            BitmapData data = bgr.LockBits(new Rectangle(0, 0, bgr.Width, bgr.Height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
            Keep(a, (byte*)data.Scan0, data.Width, data.Stride, data.Height);
            bgr.UnlockBits(data);
        }
    }

    private static void Keep(Api a, byte* src, int width, int stride, int height)
    {
        a.Frame = new byte[stride * height];
        Marshal.Copy((IntPtr)src, a.Frame, 0, a.Frame.Length);
        a.Width = width;
        a.Height = height;
        a.Stride = stride;
    }

    private static void Scale(byte* src, int srcWidth, int srcStride, int srcHeight, byte* dest, int destWidth, int destStride, int destHeight)
    {
        for (int y = 0; y < destHeight; y++)
        {
            byte* row = src + (long)(y * srcHeight / destHeight) * srcStride;
            byte* to = dest + (long)y * destStride;
            for (int x = 0; x < destWidth; x++)
            {
                byte* from = row + (x * srcWidth / destWidth) * 3;
                to[0] = from[0];
                to[1] = from[1];
                to[2] = from[2];
                to += 3;
            }
        }
    }

    /// <summary>Mono's text drawing is not safe on two threads at once; the display thread and the UI thread both draw here.</summary>
    private static readonly object TextLock = new object();

    /// <summary>The frame scaled to the given size, with the view settings written on it.</summary>
    private static Bitmap Picture(View v, byte* src, int srcWidth, int srcStride, int srcHeight, int width, int height)
    {
        Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
        BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
        Scale(src, srcWidth, srcStride, srcHeight, (byte*)data.Scan0, width, data.Stride, height);
        bmp.UnlockBits(data);
        int wall = v.Api != null ? v.Api.WallAngle : 0;
        string line = string.Format(System.Globalization.CultureInfo.InvariantCulture,
            "view type {0}  wall angle {1}  pan {2:0.#} tilt {3:0.#} zoom {4:0.#}", v.ViewType, wall, v.Pan, v.Tilt, v.Zoom);
        lock (TextLock)
        using (Graphics g = Graphics.FromImage(bmp))
        using (Font font = new Font(FontFamily.GenericSansSerif, 10))
        {
            g.DrawString(line, font, Brushes.Black, 5, 25);
            g.DrawString(line, font, Brushes.Yellow, 4, 24);
        }
        return bmp;
    }

    /// <summary>Draws the kept frame into the attached window, scaled to its client area.</summary>
    private static void Draw(View v)
    {
        Api a = v.Api;
        Control window = Control.FromHandle(v.Window);
        if (a == null || a.Frame == null || window == null || window.IsDisposed)
            return;
        int width = window.ClientSize.Width, height = window.ClientSize.Height;
        if (width <= 0 || height <= 0)
            return;
        fixed (byte* frame = a.Frame)
        using (Bitmap bmp = Picture(v, frame, a.Width, a.Stride, a.Height, width, height))
        using (Graphics g = window.CreateGraphics())
            g.DrawImage(bmp, 0, 0);
    }
}
