namespace MidaDex.MICRControl;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System;
using System.Drawing;

/// <summary>
/// The Print Character Intensities enumeration.
/// </summary>
public enum PrintCharacterIntensities
{
    /// <summary>
    /// Use the maximum print intensity.
    /// </summary>
    Maximum = 0,

    /// <summary>
    /// Use the minimum print intensity.
    /// </summary>
    Minimum = 1,

    /// <summary>
    /// Use the nominal print intensity.
    /// </summary>
    Nominal = 2,
}

/// <summary>
/// The Rotation Angles enumeration.
/// </summary>
public enum RotationAngles
{
    /// <summary>
    /// Rotate the output at zero degrees.
    /// </summary>
    Zero_Degrees = 0,

    /// <summary>
    /// Rotate the output at 90 degrees.
    /// </summary>
    Ninety_Degrees = 1,

    /// <summary>
    /// Rotate the output at 180 degrees.
    /// </summary>
    One_Hundred_Eighty_Degrees = 2,

    /// <summary>
    /// Rotate the output at 270 degrees.
    /// </summary>
    Two_Hundred_Seventy_Degrees = 3,
}

/// <summary>
/// Draws the E-13B MICR symbols at true size: the digits 0-9, A (transit), B (amount), C (on-us),
/// D (dash) and the space. Each symbol is built from rectangles on the standard's 0.013 in grid,
/// 9 units (0.117 in) high, and sits centred in a cell of 55 px at 480 dpi; with the control's
/// character spacing of 0.011 in (5 px at 480 dpi) the pitch is 0.125 in, eight characters an inch.
/// </summary>
public class MicrFont
{
    private const float GridIN = 0.013f;
    private const float CellWidthIN = 55f / 480f;
    private const float CellHeightIN = 60f / 480f;
    private const float GlyphHeightUnits = 9f;
    /// <summary>
    /// Resolution of the screen image when the constructor is given none.
    /// </summary>
    private const float ScreenDpi = 96f;
    /// <summary>
    /// Grid units added to (Maximum) or taken from (Minimum) each edge of every stroke: about
    /// 0.002 in, so a 0.013 in stroke prints 0.017 in or 0.009 in wide.
    /// </summary>
    private const float IntensityUnits = 0.15f;

    private const string Symbols = "0123456789ABCD";
    /// <summary>
    /// One entry per symbol of Symbols: the glyph width in grid units, then its strokes as
    /// x, y, width, height in grid units from the top left of the glyph. As in E-13B, the lower
    /// strokes of the digits are the heavy ones.
    /// </summary>
    private static readonly float[][] Glyphs = new float[][]
    {
        new float[] { 6, 1,0,4,1, 1,8,4,1, 0,1,1,7, 5,1,1,7 },                          // 0
        new float[] { 4, 0,0,1,2, 1,0,1.5f,6, 0,6,4,3 },                                // 1
        new float[] { 5, 0,0,5,1, 4,1,1,3, 0,4,5,1, 0,5,2,3, 0,8,5,1 },                 // 2
        new float[] { 5, 0,0,4,1, 3,1,1,3, 1,4,4,1, 3,5,2,3, 0,8,5,1 },                 // 3
        new float[] { 6, 0,0,2,7, 2,6,4,1, 4,5,2,4 },                                   // 4
        new float[] { 5, 0,0,5,1, 0,1,1,3, 0,4,5,1, 3,5,2,3, 0,8,5,1 },                 // 5
        new float[] { 6, 0,0,4,1, 3,1,1,1, 0,1,1,4, 0,5,2,3, 1,4,5,1, 4,5,2,3, 0,8,6,1 }, // 6
        new float[] { 5, 0,0,5,1, 0,1,1,2, 4,1,1,3, 2,4,3,1, 2,5,2,4 },                 // 7
        new float[] { 7, 1,0,5,1, 1,1,1,3, 5,1,1,3, 0,4,7,1, 0,5,2,3, 5,5,2,3, 0,8,7,1 }, // 8
        new float[] { 6, 0,0,6,1, 0,1,1,3, 5,1,1,3, 0,4,6,1, 4,5,2,4 },                 // 9
        new float[] { 7, 0,2,2,5, 4,0,3,2, 4,7,3,2 },                                   // A transit
        new float[] { 7, 4,1,3,3, 0,2,1,6, 2,2,1,6 },                                   // B amount
        new float[] { 7, 5,0,2,3, 3,2,1,5, 0,6,2,3 },                                   // C on-us
        new float[] { 7, 0,3,2,3, 3,3,2,3, 6,3,1,3 },                                   // D dash
    };

    private Color foreColor;
    private Color backColor;
    private int charSpacingPixels;
    private RotateFlipType rotation;
    private PrintCharacterIntensities intensity;
    private Bitmap micrBitmap;
    private float dpiX;
    private float dpiY;

    /// <summary>
    /// charSpacingPixels is the gap between cells in pixels of the surface drawn on, and dpiX and
    /// dpiY are that surface's resolution, which GetMICRBitmap builds its image at.
    /// </summary>
    public MicrFont(Color fore, Color back, int charSpacingPixels, RotateFlipType rot, PrintCharacterIntensities intensity,
                    float dpiX = ScreenDpi, float dpiY = ScreenDpi)
    {
        this.foreColor = fore;
        this.backColor = back;
        this.charSpacingPixels = charSpacingPixels;
        this.rotation = rot;
        this.intensity = intensity;
        this.dpiX = dpiX;
        this.dpiY = dpiY;
    }

    /// <summary>
    /// True when GetMICRBitmap's image is built for a surface of this resolution.
    /// </summary>
    internal bool IsFor(float dpiX, float dpiY)
    {
        return this.dpiX == dpiX && this.dpiY == dpiY;
    }

    /// <summary>
    /// Returns the image, margins included, at the resolution given to the constructor and
    /// rotated, so that it is drawn pixel for pixel on that surface. Unless rebuild is set, the
    /// image built before is returned. Returns null when the image would have no area.
    /// </summary>
    public Bitmap GetMICRBitmap(string text, float leftMarginIN, float topMarginIN, bool rebuild)
    {
        if (!rebuild && micrBitmap != null)
        {
            return micrBitmap;
        }
        int cells = 0;
        foreach (char c in text)
        {
            if (c == ' ' || Symbols.IndexOf(c) >= 0)
            {
                cells++;
            }
        }
        // Along a quarter turn the line runs on the surface's Y axis, so the resolutions swap.
        bool quarterTurn = rotation == RotateFlipType.Rotate90FlipNone || rotation == RotateFlipType.Rotate270FlipNone;
        float dpiAlong = quarterTurn ? dpiY : dpiX;
        float dpiAcross = quarterTurn ? dpiX : dpiY;
        int width = (int)Math.Round(2 * leftMarginIN * dpiAlong + cells * (CellWidthIN * dpiAlong + charSpacingPixels));
        int height = (int)Math.Round((2 * topMarginIN + CellHeightIN) * dpiAcross);
        if (micrBitmap != null)
        {
            micrBitmap.Dispose();
            micrBitmap = null;
        }
        if (width <= 0 || height <= 0)
        {
            return null;
        }
        Bitmap bmp = new Bitmap(width, height);
        bmp.SetResolution(dpiAlong, dpiAcross);
        using (Graphics g = Graphics.FromImage(bmp))
        {
            g.Clear(backColor);
            g.SmoothingMode = SmoothingMode.HighQuality;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;
            DrawSymbols(text, g, leftMarginIN * dpiAlong, topMarginIN * dpiAcross, dpiAlong, dpiAcross);
        }
        bmp.RotateFlip(rotation);
        bmp.SetResolution(dpiX, dpiY);
        micrBitmap = bmp;
        return micrBitmap;
    }

    /// <summary>
    /// Draws onto a surface already sized in the rotated orientation and cleared, converting the
    /// margins with its resolution and turning the line with a transform about its visible area.
    /// </summary>
    public void renderFontTogether(string text, Graphics g, float leftMarginIN, float topMarginIN)
    {
        RectangleF area = g.VisibleClipBounds;
        bool quarterTurn = rotation == RotateFlipType.Rotate90FlipNone || rotation == RotateFlipType.Rotate270FlipNone;
        float width = quarterTurn ? area.Height : area.Width;
        float height = quarterTurn ? area.Width : area.Height;

        GraphicsState state = g.Save();
        if (rotation == RotateFlipType.Rotate90FlipNone)
        {
            g.TranslateTransform(height, 0);
            g.RotateTransform(90);
        }
        else if (rotation == RotateFlipType.Rotate180FlipNone)
        {
            g.TranslateTransform(width, height);
            g.RotateTransform(180);
        }
        else if (rotation == RotateFlipType.Rotate270FlipNone)
        {
            g.TranslateTransform(0, width);
            g.RotateTransform(270);
        }
        // Along a quarter turn the line runs on the surface's Y axis, so the resolutions swap.
        float dpiAlong = quarterTurn ? g.DpiY : g.DpiX;
        float dpiAcross = quarterTurn ? g.DpiX : g.DpiY;
        DrawSymbols(text, g, leftMarginIN * dpiAlong, topMarginIN * dpiAcross, dpiAlong, dpiAcross);
        g.Restore(state);
    }

    /// <summary>
    /// Draws the line unrotated from (x, y) in pixels. Characters other than the symbols and the
    /// space (such as non-ASCII numerals) are skipped and take no cell.
    /// </summary>
    private void DrawSymbols(string text, Graphics g, float x, float y, float dpiX, float dpiY)
    {
        float unitX = GridIN * dpiX;
        float unitY = GridIN * dpiY;
        float pitch = CellWidthIN * dpiX + charSpacingPixels;
        float glyphTop = y + (CellHeightIN * dpiY - GlyphHeightUnits * unitY) / 2;
        float grow = 0;
        if (intensity == PrintCharacterIntensities.Maximum)
        {
            grow = IntensityUnits;
        }
        else if (intensity == PrintCharacterIntensities.Minimum)
        {
            grow = -IntensityUnits;
        }
        using (SolidBrush brush = new SolidBrush(foreColor))
        {
            foreach (char c in text)
            {
                int symbol = Symbols.IndexOf(c);
                if (symbol < 0 && c != ' ')
                {
                    continue;
                }
                if (symbol >= 0)
                {
                    float[] glyph = Glyphs[symbol];
                    float glyphLeft = x + (CellWidthIN * dpiX - glyph[0] * unitX) / 2;
                    for (int i = 1; i < glyph.Length; i += 4)
                    {
                        g.FillRectangle(brush, glyphLeft + (glyph[i] - grow) * unitX, glyphTop + (glyph[i + 1] - grow) * unitY,
                                        (glyph[i + 2] + 2 * grow) * unitX, (glyph[i + 3] + 2 * grow) * unitY);
                    }
                }
                x += pitch;
            }
        }
    }
}
