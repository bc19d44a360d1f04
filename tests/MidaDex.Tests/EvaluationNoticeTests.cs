/*
 * Shows the evaluation notice form, checks its banner image size, icon and notice text, then
 * clicks its Close button and checks that the form ends up disposed.
 */
using System.Linq;
using System.Windows.Forms;
using DemoForm;
using Xunit;

namespace MidaDex.Tests
{
    public class EvaluationNoticeTests
    {
        [Fact]
        public void NoticeOpensWithItsResourcesAndClosesWithItsCloseButton()
        {
            frmDemo notice = new frmDemo();
            notice.Show();
            Application.DoEvents();
            PictureBox banner = notice.Controls.OfType<PictureBox>().Single();
            Assert.Equal(464, banner.Image.Width);
            Assert.Equal(56, banner.Image.Height);
            Assert.NotNull(notice.Icon);
            // LinkLabel derives from Label, so OfType<Label> also returns link labels; the filter
            // makes sure the text checked is a plain label's.
            Assert.Contains("evaluation version", notice.Controls.OfType<Label>().First(l => !(l is LinkLabel)).Text);

            // Single fails the test unless exactly one button has the text "&Close".
            notice.Controls.OfType<Button>().Single(b => b.Text == "&Close").PerformClick();
            Application.DoEvents();
            Assert.True(notice.IsDisposed);
        }
    }
}
