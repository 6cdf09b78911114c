/*
 * These tests check the JiggleIt window's first checkbox: its starting label and state, its
 * relabeling when toggled, and that checking it resets the desktop idle time while leaving the
 * pointer where it was. Idle time is read from xprintidle, so the tests need an X session.
 */
namespace JiggleIt.Tests
{
    using System.Diagnostics;
    using System.Drawing;
    using System.Threading;
    using System.Windows.Forms;
    using Xunit;

    public class JiggleItTests
    {
        [Fact]
        public void StartShowsUncheckedEnableBox()
        {
            CheckBox box = (CheckBox)new JiggleIt().Controls[0];
            Assert.Equal("Enable Jiggle?", box.Text);
            Assert.False(box.Checked);
        }

        [Fact]
        public void ToggleRelabelsBox()
        {
            CheckBox box = (CheckBox)new JiggleIt().Controls[0];
            box.Checked = true;
            Assert.Equal("Disable Jiggle?", box.Text);
            box.Checked = false;
            Assert.Equal("Enable Jiggle?", box.Text);
        }

        [Fact]
        public void JiggleSendsInputOnlyWhileChecked()
        {
            CheckBox box = (CheckBox)new JiggleIt().Controls[0];
            // The pointer, at 640,512, stands on a monitor 640 px from the desktop's left edge.
            Process.Start(new ProcessStartInfo("xrandr", "--setmonitor right 640/170x1024/270+640+0 none") { UseShellExecute = false }).WaitForExit();
            Point pointer = Control.MousePosition;
            // The 10.5 s wait with no input lets idle time pass the 10000 ms threshold.
            Thread.Sleep(10500);
            Assert.True(Idle() >= 10000);
            box.Checked = true;
            Thread.Sleep(10500);
            box.Checked = false;
            // Idle time still under 10000 ms after another 10.5 s wait means input arrived while
            // the box was checked.
            Assert.True(Idle() < 10000);
            Assert.Equal(pointer, Control.MousePosition);
        }

        static long Idle()
        {
            Process p = Process.Start(new ProcessStartInfo("xprintidle") { UseShellExecute = false, RedirectStandardOutput = true });
            // xprintidle prints milliseconds.
            return long.Parse(p.StandardOutput.ReadToEnd());
        }
    }
}
