using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DemoForm;
using Xunit;
using ZXing;
using ZXing.Common;

namespace MidaDex.Tests
{
    /// <summary>
    /// What the test classes of several parts do alike: closing the evaluation notice and working a
    /// property page as a user would, and reading back what a control draws or saves.
    /// </summary>
    static class TestSupport
    {
        /// <summary>
        /// Runs construct as a program does; each evaluation notice (frmDemo) that comes up
        /// meanwhile is closed with its "&amp;Close" button, as a user would.
        /// </summary>
        public static T ConstructClosingEvaluationNotice<T>(Func<T> construct)
        {
            using (System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                closer.Tick += (s, e) =>
                {
                    foreach (frmDemo notice in Application.OpenForms.OfType<frmDemo>().Where(f => f.Visible).ToList())
                        notice.Controls.OfType<Button>().Single(b => b.Text == "&Close").PerformClick();
                };
                closer.Start();
                return construct();
            }
        }

        /// <summary>
        /// Runs showDialog; as soon as a dialog of type T is visible, useDialog works it once as a
        /// user would (and closes it). Returns whether the dialog was seen.
        /// </summary>
        public static bool UseDialogWhenItOpens<T>(Action showDialog, Action<T> useDialog) where T : Form
        {
            bool seen = false;
            EventHandler onIdle = null;
            onIdle = (s, e) =>
            {
                T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (dialog == null)
                    return;
                Application.Idle -= onIdle;
                seen = true;
                useDialog(dialog);
            };
            Application.Idle += onIdle;
            showDialog();
            return seen;
        }

        /// <summary>
        /// The one control called name anywhere on parent.
        /// </summary>
        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// What the control draws, taken with DrawToBitmap.
        /// </summary>
        public static Bitmap Snapshot(Control control)
        {
            Bitmap bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }

        /// <summary>
        /// The site's root for the server controls' in-process renders, with its MidaDex image
        /// folder; Mono's HttpRuntime reads it from ".appPath", and the site's URL "/" from
        /// ".appVPath", set here once per test run.
        /// </summary>
        public static string WebAppRoot()
        {
            if (System.Web.HttpRuntime.AppDomainAppPath == null)
            {
                string dir = Path.Combine(Path.GetTempPath(), "midadex-web-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
                AppDomain.CurrentDomain.SetData(".appPath", dir);
                AppDomain.CurrentDomain.SetData(".appVPath", "/");
            }
            string root = System.Web.HttpRuntime.AppDomainAppPath;
            Directory.CreateDirectory(Path.Combine(root, "MidaDex"));
            return root;
        }

        /// <summary>
        /// A new file name in the temporary folder.
        /// </summary>
        public static string TempFile(string prefix, string extension)
        {
            return Path.Combine(Path.GetTempPath(), prefix + Guid.NewGuid().ToString("N") + "." + extension);
        }

        /// <summary>
        /// Saves through a control's SaveImageAs, which must report success, and loads a copy of
        /// the image that leaves the file free.
        /// </summary>
        public static Bitmap SaveAndLoad(Func<string, ImageFormat, bool> saveImageAs, string path, ImageFormat format)
        {
            Assert.True(saveImageAs(path, format));
            using (Bitmap file = new Bitmap(path))
                return new Bitmap(file);
        }

        /// <summary>
        /// A ZXing reader that tries harder for the one format.
        /// </summary>
        public static BarcodeReader ReaderFor(BarcodeFormat format)
        {
            return new BarcodeReader { Options = new DecodingOptions { TryHarder = true, PossibleFormats = new[] { format } } };
        }

        /// <summary>
        /// Decodes what draw returns, then disposes it.
        /// </summary>
        public static Result DecodeDrawing(BarcodeReader reader, Func<Bitmap> draw)
        {
            using (Bitmap bitmap = draw())
                return reader.Decode(bitmap);
        }

        /// <summary>
        /// Reads until done accepts the reading, at most attempts times. The random DEMO marks are
        /// seeded with the clock second, so each further attempt waits for the next second.
        /// </summary>
        public static T ReadRetryingEachSecond<T>(Func<T> read, Func<T, bool> done, int attempts)
        {
            T reading = read();
            for (int attempt = 1; attempt < attempts && !done(reading); attempt++)
            {
                Thread.Sleep(1010 - DateTime.Now.Millisecond);
                reading = read();
            }
            return reading;
        }
    }
}
