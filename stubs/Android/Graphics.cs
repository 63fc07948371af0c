// Stand-in d'Android.Graphics : les images sont réelles (décodage, mise à l'échelle, PNG/JPEG par
// SkiaSharp) ; les fonds dessinables gardent ce qu'on leur donne.
using System.Collections.Generic;
using System.IO;
using SkiaSharp;

namespace Android.Graphics
{
    public struct Color
    {
        public Color(byte r, byte g, byte b, byte a)
        {
            R = r;
            G = g;
            B = b;
            A = a;
        }

        public byte R { get; }
        public byte G { get; }
        public byte B { get; }
        public byte A { get; }

        public static Color Transparent => new Color(0, 0, 0, 0);

        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;

        public static implicit operator int(Color color) => color.ToArgb();
    }

    public sealed class Bitmap
    {
        internal Bitmap(SKBitmap sk)
        {
            Sk = sk;
        }

        internal SKBitmap Sk { get; }

        public int Width => Sk.Width;
        public int Height => Sk.Height;

        public enum Config { Argb8888 }

        public enum CompressFormat { Jpeg, Png }

        public static Bitmap CreateBitmap(int width, int height, Config config)
            => new Bitmap(new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Premul));

        public static Bitmap CreateScaledBitmap(Bitmap src, int dstWidth, int dstHeight, bool filter)
            => new Bitmap(src.Sk.Resize(new SKImageInfo(dstWidth, dstHeight, SKColorType.Rgba8888, SKAlphaType.Premul),
                filter ? new SKSamplingOptions(SKFilterMode.Linear) : new SKSamplingOptions(SKFilterMode.Nearest)));

        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            using (var image = SKImage.FromBitmap(Sk))
            using (var data = image.Encode(format == CompressFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg, quality))
            {
                data.SaveTo(stream);
            }
            // Always true in this stub, whereas Android returns whether the bitmap was compressed.
            return true;
        }

        /// <summary>Libère les pixels ; le bitmap n'est plus utilisable ensuite.</summary>
        public void Recycle() => Sk.Dispose();
    }

    public static class BitmapFactory
    {
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            var sk = SKBitmap.Decode(new System.ReadOnlySpan<byte>(data, offset, length));
            return sk == null ? null : new Bitmap(sk);
        }
    }

    public class RectF
    {
        public RectF(float left, float top, float right, float bottom)
        {
            Sk = new SKRect(left, top, right, bottom);
        }

        internal SKRect Sk { get; }
    }

    public class Path
    {
        internal SKPath Sk { get; } = new SKPath();

        public enum Direction { Cw }

        public void AddRoundRect(RectF rect, float rx, float ry, Direction dir)
            => Sk.AddRoundRect(rect.Sk, rx, ry, SKPathDirection.Clockwise);
    }

    public class Canvas
    {
        internal SKCanvas Sk { get; }

        public Canvas(Bitmap bitmap)
        {
            Sk = new SKCanvas(bitmap.Sk);
        }

        public int Save() => Sk.Save();

        public void Restore() => Sk.Restore();

        public bool ClipPath(Path path)
        {
            Sk.ClipPath(path.Sk);
            // Always true in this stub, whereas Android returns false when the resulting clip is
            // empty.
            return true;
        }
    }
}

namespace Android.Graphics.Drawables
{
    public enum ShapeType { Rectangle }

    public abstract class Drawable
    {
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;

        /// <summary>
        /// Draws nothing here except in BitmapDrawable, so GradientDrawable and LayerDrawable only
        /// keep their settings, while on Android they paint themselves.
        /// </summary>
        public virtual void Draw(Canvas canvas)
        {
        }
    }

    /// <summary>Fond uni ou dégradé : garde couleur, trait, rayon et forme.</summary>
    public class GradientDrawable : Drawable
    {
        public int Color { get; private set; }
        public int StrokeWidth { get; private set; }
        public Android.Graphics.Color? StrokeColor { get; private set; }
        public float CornerRadius { get; private set; }
        public ShapeType Shape { get; private set; }

        public void SetColor(int argb) => Color = argb;

        public void SetStroke(int width, Android.Graphics.Color color)
        {
            StrokeWidth = width;
            StrokeColor = color;
        }

        public void SetCornerRadius(float radius) => CornerRadius = radius;

        public void SetShape(ShapeType shape) => Shape = shape;
    }

    public class LayerDrawable : Drawable
    {
        public LayerDrawable(Drawable[] layers)
        {
            Layers = layers;
        }

        public Drawable[] Layers { get; }
        public Dictionary<int, int[]> Insets { get; } = new Dictionary<int, int[]>();

        public void SetLayerInset(int index, int l, int t, int r, int b) => Insets[index] = new[] { l, t, r, b };
    }

    /// <summary>Image affichée par une ImageView.</summary>
    public class BitmapDrawable : Drawable
    {
        public BitmapDrawable(Bitmap bitmap)
        {
            Bitmap = bitmap;
        }

        public Bitmap Bitmap { get; }
        public override int IntrinsicWidth => Bitmap.Width;
        public override int IntrinsicHeight => Bitmap.Height;

        public override void Draw(Canvas canvas) => canvas.Sk.DrawBitmap(Bitmap.Sk, 0, 0);
    }
}
