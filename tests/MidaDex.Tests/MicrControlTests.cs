/*
 * Checks the MICR line control by rendering data and measuring dark pixels in four places: a
 * snapshot of the control on a shown form, its MICRImage, pages it paints through PaintOnGraphics,
 * and files written by SaveBitmapImage. The helpers build the control, count dark pixels inside
 * rectangles and map character index i to its 60 px cell in the 480 dpi image. Expectations pass
 * through Shown, so the same tests hold whether or not the control runs in evaluation mode. Tests
 * that show a form pump messages with Application.DoEvents before reading pixels, and they close
 * the form in a finally block.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MidaDex.MICRControl;
using Xunit;
using Micr = MidaDex.Windows.Forms.MICRControl.MICRControl;

namespace MidaDex.Tests
{
    public class MicrControlTests
    {
        // At 480 dpi with 0.1 in margins and 0.011 in spacing: 48 px margins, 55 px cells, 5 px gaps.
        const int Margin = 48, Cell = 55, Pitch = 60;

        /// <summary>
        /// Creates the control as a user would: when the evaluation notice comes up, its Close
        /// button is clicked.
        /// </summary>
        static Micr NewControl(string data)
        {
            Micr micr = TestSupport.ConstructClosingEvaluationNotice(() => new Micr());
            micr.DataToEncode = data;
            return micr;
        }

        /// <summary>
        /// A pixel counts only if it is both opaque enough and dark, so a transparent pixel with
        /// black RGB values still counts as light.
        /// </summary>
        static bool IsDark(Color c) => c.A > 128 && c.GetBrightness() < 0.5f;

        /// <summary>
        /// Scans the half-open rectangle from Top to Bottom - 1 and from Left to Right - 1, so an
        /// empty rectangle gives 0; GetPixel throws for any point outside the bitmap.
        /// </summary>
        static int CountDark(Bitmap bmp, Rectangle area)
        {
            int n = 0;
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    if (IsDark(bmp.GetPixel(x, y))) n++;
            return n;
        }

        /// <summary>
        /// Cell i starts at 48 + 60i, so cell 2 starts at x = 168, and it is 55 px wide, leaving
        /// the 5 px gap uncounted; the height of 156 = 2 * 48 + 60 covers the whole image.
        /// </summary>
        static Rectangle CellOf(int i) => new Rectangle(Margin + i * Pitch, 0, Cell, 156);

        /// <summary>What the control shows of data: in evaluation mode every '5' is dropped.</summary>
        static string Shown(Micr micr, string data) => micr.IsDemo ? data.Replace("5", "") : data;

        /// <summary>
        /// Copies MICRImage into a new Bitmap so that pixel reads work on a separate bitmap.
        /// </summary>
        static Bitmap Image(Micr micr) => new Bitmap(micr.MICRImage);

        [Fact]
        public void FormShowsTheLineInE13BAtAnEighthInchPitch()
        {
            // The spaces must leave their columns blank, while A and C are symbols that must show
            // ink.
            const string data = "C101C  A123456789A 123456C";
            Micr micr = NewControl(data);
            Form form = new Form { ClientSize = new Size(500, 200) };
            form.Controls.Add(micr);
            form.Show();
            Application.DoEvents();
            try
            {
                Bitmap shot = TestSupport.Snapshot(micr);
                string shown = Shown(micr, data);
                // 96 dpi: a 0.1 in margin is 9.6 px and the pitch 0.125 in is 12 px.
                for (int i = 0; i < data.Length; i++)
                {
                    // Column i is read from x = 10 + 12i over 10 px, which starts after the 9.6 px
                    // margin and stays inside the 12 px pitch; dropped characters take no cell, so
                    // shown[i] lines up with column i.
                    int dark = CountDark(shot, new Rectangle(10 + 12 * i, 0, 10, shot.Height));
                    Assert.Equal(i < shown.Length && shown[i] != ' ', dark > 0);
                }
                // With 26 characters the control must be wider than 12 * 26 = 312 px.
                Assert.True(micr.Width > 12 * data.Length && micr.Height >= 20);

                Size flat = micr.ClientSize;
                micr.RotationAngle = RotationAngles.Ninety_Degrees;
                Application.DoEvents();
                // A quarter turn must swap the client width and height exactly.
                Assert.Equal(new Size(flat.Height, flat.Width), micr.ClientSize);
            }
            finally
            {
                form.Close();
            }
        }

        /// <summary>
        /// Paints the control on a white page of the given resolution and returns the page.
        /// </summary>
        static Bitmap PaintedPage(Micr micr, int width, int height, float dpi, float xOffset, float yOffset)
        {
            Bitmap page = new Bitmap(width, height);
            // Setting the resolution makes one inch of page units equal dpi pixels, for example 96
            // px at 96 dpi.
            page.SetResolution(dpi, dpi);
            using (Graphics g = Graphics.FromImage(page))
            {
                g.Clear(Color.White);
                g.PageUnit = GraphicsUnit.Inch;
                micr.PaintOnGraphics(g, xOffset, yOffset);
                // PaintOnGraphics must leave the caller's page unit as it found it.
                Assert.Equal(GraphicsUnit.Inch, g.PageUnit);
            }
            return page;
        }

        /// <summary>Average distance in pixels between the left edges of the glyphs of a line of 0s.</summary>
        static double ZeroPitch(Bitmap page, int zeros)
        {
            // A glyph's left edge is a column with ink whose left neighbour column has none, so
            // each 0 must form one unbroken span of columns.
            var starts = Enumerable.Range(0, page.Width)
                .Where(x => CountDark(page, new Rectangle(x, 0, 1, page.Height)) > 0
                         && (x == 0 || CountDark(page, new Rectangle(x - 1, 0, 1, page.Height)) == 0))
                .ToArray();
            Assert.Equal(zeros, starts.Length);
            // Averages over the whole line: with 10 zeros at a 75 px pitch, last - first = 675 and
            // 675 / 9 = 75.
            return (starts[zeros - 1] - starts[0]) / (double)(zeros - 1);
        }

        [Fact]
        public void PaintOnGraphicsDrawsTheLineAtTheOffsetAtAnEighthInchPitchAtAnyResolution()
        {
            Micr micr = NewControl("0123");
            Bitmap page = PaintedPage(micr, 200, 80, 96, 50, 30);
            // The line starts after the offset plus the 0.1 in margin and spans four 12 px cells.
            Assert.Equal(0, CountDark(page, new Rectangle(0, 0, 59, 80)));
            // The offsets act as pixels on this 96 dpi page: 50 + 9.6 puts the ink from x = 60,
            // and 30 + 9.6 puts it from y = 39, so nothing above or to the left is dark.
            Assert.Equal(0, CountDark(page, new Rectangle(0, 0, 200, 39)));
            // Four 12 px cells end at 60 + 48 = 108, and the remaining 92 px to the right must
            // stay blank.
            Assert.Equal(0, CountDark(page, new Rectangle(60 + 4 * 12, 0, 200 - 108, 80)));
            for (int i = 0; i < 4; i++)
                Assert.True(CountDark(page, new Rectangle(60 + 12 * i, 39, 11, 14)) > 0);

            // On a 600 dpi printer page the pitch is 0.125 in, 75 px, and the 96 dpi paint after it
            // is 12 px again.
            micr.DataToEncode = "0000000000";
            // At 600 dpi an eighth of an inch is 600 * 0.125 = 75 px; the range allows one pixel
            // of rounding.
            Assert.InRange(ZeroPitch(PaintedPage(micr, 900, 200, 600, 0, 0), 10), 74, 76);
            // Painting at 96 dpi right after the 600 dpi page must give 12 px again, so no scale
            // may carry over from the earlier paint.
            Assert.InRange(ZeroPitch(PaintedPage(micr, 200, 40, 96, 0, 0), 10), 11.8, 12.2);
        }

        [Fact]
        public void MICRImageIs480DpiWithSymbolsInTheirCellsAndBlankSpaces()
        {
            const string data = "0123456789 ABCD";
            Micr micr = NewControl(data);
            Assert.Equal(480, micr.MICRImage.HorizontalResolution);
            Bitmap img = Image(micr);
            // 15 characters give 60 * 15 + 96 = 996 px across and 96 + 60 = 156 px down.
            Assert.Equal(new Size(Pitch * data.Length + 2 * Margin, 2 * Margin + 60), img.Size);

            string shown = Shown(micr, data);
            // A symbol's shape is recorded as the dark count of each of its 55 columns, so two
            // symbols with equal profiles would collapse into one entry.
            var patterns = new System.Collections.Generic.HashSet<string>();
            for (int i = 0; i < data.Length; i++)
            {
                int dark = CountDark(img, CellOf(i));
                Assert.Equal(i < shown.Length && shown[i] != ' ', dark > 0);
                if (dark > 0)
                    patterns.Add(string.Join(",", Enumerable.Range(0, Cell).Select(x =>
                        CountDark(img, new Rectangle(CellOf(i).X + x, 0, 1, img.Height)))));
            }
            // Every symbol has its own shape.
            Assert.Equal(shown.Count(c => c != ' '), patterns.Count);

            // Glyphs are 0.117 in (56 px) high, centred in the 0.125 in line: the 0 is hollow, the
            // 8 is closed across its middle and the dash keeps to the middle third.
            int middle = Margin + 30, zero = shown.IndexOf('0'), eight = shown.IndexOf('8'), dash = shown.IndexOf('D');
            // Row 78 (margin plus 30) is the middle of the 60 px line; x + 27 is the centre of the
            // 55 px cell.
            Assert.False(IsDark(img.GetPixel(CellOf(zero).X + 27, middle)));
            Assert.True(CountDark(img, new Rectangle(CellOf(zero).X, middle, Cell, 1)) > 0);
            Assert.True(IsDark(img.GetPixel(CellOf(eight).X + 27, middle)));
            // The D symbol may have ink only in the 24 px band around the middle row.
            Assert.Equal(0, CountDark(img, new Rectangle(CellOf(dash).X, 0, Cell, middle - 12)));
            Assert.Equal(0, CountDark(img, new Rectangle(CellOf(dash).X, middle + 12, Cell, img.Height - middle - 12)));
        }

        [Fact]
        public void SaveBitmapImageWritesEachFormat()
        {
            Micr micr = NewControl("A0123A");
            // Only the BMP file is checked for a 1-bit pixel format; the other formats are checked
            // for size and ink.
            micr.OneBitPerPixelImage = true;
            // A fresh GUID-named folder keeps runs apart, and it is removed with all its files in
            // the finally block.
            string dir = Path.Combine(Path.GetTempPath(), "micr-" + Guid.NewGuid());
            Directory.CreateDirectory(dir);
            try
            {
                foreach (ImageFormat format in new[] { ImageFormat.Png, ImageFormat.Bmp, ImageFormat.Jpeg, ImageFormat.Gif })
                {
                    string path = Path.Combine(dir, "micr." + format);
                    Assert.True(micr.SaveBitmapImage(path, format));
                    using (Bitmap saved = new Bitmap(path))
                    {
                        // Matching RawFormat proves the file really holds that format, not just
                        // its file extension.
                        Assert.Equal(format.Guid, saved.RawFormat.Guid);
                        // Six characters give 6 * 60 + 96 = 456 px by 156 px.
                        Assert.Equal(new Size(6 * Pitch + 2 * Margin, 156), saved.Size);
                        Assert.True(CountDark(saved, CellOf(0)) > 0);
                        if (format.Guid == ImageFormat.Bmp.Guid)
                            Assert.Equal(PixelFormat.Format1bppIndexed, saved.PixelFormat);
                    }
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void RotationSwapsWidthAndHeightAndTurnsTheLine()
        {
            Micr micr = NewControl("A012C");
            // The unrotated image is captured first at the default angle, and every turn is
            // compared against it.
            Bitmap flat = Image(micr);
            var turns = new[] {
                (RotationAngles.Ninety_Degrees, RotateFlipType.Rotate90FlipNone),
                (RotationAngles.One_Hundred_Eighty_Degrees, RotateFlipType.Rotate180FlipNone),
                (RotationAngles.Two_Hundred_Seventy_Degrees, RotateFlipType.Rotate270FlipNone) };
            foreach (var (angle, flip) in turns)
            {
                micr.RotationAngle = angle;
                Bitmap turned = Image(micr);
                // RotateFlip changes the bitmap in place, so the flat image is cloned before each
                // turn.
                Bitmap expected = (Bitmap)flat.Clone();
                expected.RotateFlip(flip);
                Assert.Equal(expected.Size, turned.Size);
                int differ = 0, dark = 0;
                for (int y = 0; y < turned.Height; y++)
                    for (int x = 0; x < turned.Width; x++)
                    {
                        bool want = IsDark(expected.GetPixel(x, y));
                        if (want) dark++;
                        if (want != IsDark(turned.GetPixel(x, y))) differ++;
                    }
                // Fewer than one in fifty of the expected dark pixels may differ, for example
                // under 200 of 10,000, which allows for edge rounding.
                Assert.True(differ * 50 < dark, angle + ": " + differ + " of " + dark);
            }
        }

        [Fact]
        public void InvalidCharactersAreDroppedAndLetterAliasesGiveTheSymbols()
        {
            Micr micr = NewControl("ABCD");
            string symbols = Pixels(Image(micr));
            micr.DataToEncode = "tao-";
            // The lowercase t, a and o and the dash must give pixel for pixel the same image as A,
            // B, C and D.
            Assert.Equal(symbols, Pixels(Image(micr)));

            // Dropped characters take no cell, but the image keeps the width of the data.
            micr.DataToEncode = "11 ";
            // "11 " stands for two ones followed by one empty cell; the width of three characters
            // is kept.
            string ones = Pixels(Image(micr));
            foreach (string data in new[] { "1x1", "1\u00b21", "1*1" })
            {
                micr.DataToEncode = data;
                Assert.Equal(ones, Pixels(Image(micr)));
            }
        }

        /// <summary>
        /// One character per pixel in row-major order, so equal strings mean equal sizes and equal
        /// ink.
        /// </summary>
        static string Pixels(Bitmap bmp) => string.Concat(Enumerable.Range(0, bmp.Width * bmp.Height)
            .Select(i => IsDark(bmp.GetPixel(i % bmp.Width, i / bmp.Width)) ? '1' : '0'));

        [Fact]
        public void EvaluationModeDropsEveryFive()
        {
            Micr micr = NewControl("5 5");
            Bitmap img = Image(micr);
            // In evaluation mode nothing is left but the space.
            Assert.Equal(!micr.IsDemo, CountDark(img, CellOf(0)) > 0);
            Assert.Equal(0, CountDark(img, CellOf(1)));
            Assert.Equal(!micr.IsDemo, CountDark(img, CellOf(2)) > 0);
        }

        [Fact]
        public void PrintIntensitySetsTheStrokeWeight()
        {
            Micr micr = NewControl("0123");
            // Each intensity is set in turn on the same control, and dark pixels are counted over
            // the whole image.
            int[] dark = new[] { PrintCharacterIntensities.Minimum, PrintCharacterIntensities.Nominal, PrintCharacterIntensities.Maximum }
                .Select(p => { micr.PrintIntensity = p; Bitmap b = Image(micr); return CountDark(b, new Rectangle(Point.Empty, b.Size)); })
                .ToArray();
            Assert.True(dark[0] < dark[1] && dark[1] < dark[2], string.Join(" ", dark));
        }

        [Fact]
        public void ColourChangesReachTheScreenAndTheImage()
        {
            Micr micr = NewControl("0123");
            Form form = new Form();
            form.Controls.Add(micr);
            form.Show();
            Application.DoEvents();
            try
            {
                // Each colour change alone must reach the next paint and the image.
                micr.ForeColor = Color.Red;
                Application.DoEvents();
                foreach (Bitmap b in new[] { TestSupport.Snapshot(micr), Image(micr) })
                    Assert.Contains(Enumerable.Range(0, b.Width), x => b.GetPixel(x, b.Height / 2).ToArgb() == Color.Red.ToArgb());
                micr.BackColor = Color.Yellow;
                Application.DoEvents();
                foreach (Bitmap b in new[] { TestSupport.Snapshot(micr), Image(micr) })
                    Assert.Equal(Color.Yellow.ToArgb(), b.GetPixel(1, 1).ToArgb());
            }
            finally
            {
                form.Close();
            }
        }

        [Fact]
        public void EmptyDataWithNoMarginStillGivesAnImage()
        {
            Micr micr = NewControl("");
            micr.LeftMargin = 0;
            // Even with no data and no left margin, the height stays 60 + 2 * 48 = 156.
            Assert.Equal(60 + 2 * Margin, micr.MICRImage.Height);
            string path = TestSupport.TempFile("micr-", "png");
            Assert.True(micr.SaveBitmapImage(path, ImageFormat.Png));
            File.Delete(path);
        }
    }
}
