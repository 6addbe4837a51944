// Stand-in for Android.Graphics and Android.Graphics.Drawables: colours, typefaces, bitmaps (decoded, scaled and encoded by SkiaSharp) and drawables.
using System;
using System.Globalization;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        public byte A, R, G, B;
        public Color(byte r, byte g, byte b, byte a) { R = r; G = g; B = b; A = a; }
        public static Color Black => new Color(0, 0, 0, 255);
        public static Color White => new Color(255, 255, 255, 255);
        public static Color LightGreen => new Color(144, 238, 144, 255);
        public static Color Transparent => new Color(0, 0, 0, 0);

        /// <summary>
        /// Accepts only hex strings; when the string without the leading '#' is 6 digits, alpha is
        /// set to 255. Android's ParseColor also accepts colour names such as "red" and rejects
        /// other lengths.
        /// </summary>
        public static Color ParseColor(string colorString)
        {
            var v = uint.Parse(colorString.TrimStart('#'), NumberStyles.HexNumber);
            if (colorString.Length == 7) v |= 0xFF000000;
            return new Color((byte)(v >> 16), (byte)(v >> 8), (byte)v, (byte)(v >> 24));
        }

        public static explicit operator int(Color c) => (c.A << 24) | (c.R << 16) | (c.G << 8) | c.B;
    }

    public class Typeface : Java.Lang.Object
    {
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface();
    }

    [Flags] public enum PaintFlags { SubpixelText = 128 }

    public class Canvas : Java.Lang.Object { }

    public class Rect : Java.Lang.Object
    {
        public int Width() => 0;
    }

    public class ColorFilter : Java.Lang.Object { }

    public class PorterDuffColorFilter : ColorFilter
    {
        public PorterDuffColorFilter(Color color, PorterDuff.Mode mode) { }
    }

    public static class PorterDuff
    {
        public enum Mode { SrcAtop = 9 }
    }

    public class Shader : Java.Lang.Object
    {
        public enum TileMode { Repeat = 1 }
    }

    public class Bitmap : Java.Lang.Object
    {
        public enum CompressFormat { Jpeg = 0 }
        internal SKBitmap Data { get; set; }

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter) =>
            new Bitmap { Data = src.Data.Resize(src.Data.Info.WithSize(dstWidth, dstHeight), filter ? new SKSamplingOptions(SKFilterMode.Linear) : SKSamplingOptions.Default) };

        /// <summary>
        /// The format argument is ignored and the output is always JPEG, unlike Android, which
        /// encodes in the format passed.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream) => Data.Encode(stream, SKEncodedImageFormat.Jpeg, quality);
        public void Recycle() => Data.Dispose();
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length) =>
            SKBitmap.Decode(new ReadOnlySpan<byte>(data, offset, length)) is { } b ? new Bitmap { Data = b } : null;

        /// <summary>
        /// Gives a Bitmap whose Data is null, so Compress, Recycle or scaling it throws; Android
        /// decodes the resource's pixels.
        /// </summary>
        public static Bitmap DecodeResource(Android.Content.Res.Resources res, int id) => new Bitmap();
    }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public Rect Bounds { get; set; } = new Rect();
        public void SetColorFilter(ColorFilter colorFilter) { }
    }

    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Android.Content.Res.Resources res, Bitmap bitmap) { Bitmap = bitmap; }
        public Bitmap Bitmap { get; }
        public void SetTileModeXY(Shader.TileMode x, Shader.TileMode y) { }
    }

    public class GradientDrawable : Drawable
    {
        public void SetCornerRadius(float radius) { }
        public void SetStroke(int width, Color color) { }
        public void SetColor(int argb) { }
    }

    public class ColorDrawable : Drawable
    {
        public Color Color { get; set; }
    }
}
