/*
 * Shows a window with one checkbox and, while it is checked, sends the cursor's current position
 * back to Windows as an absolute mouse move every ten seconds. The constructor builds the form and
 * starts a worker thread running Jiggle. The checkbox handler sets doJiggle on the UI thread, and
 * the loop reads it on each pass.
 */
namespace JiggleIt
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Threading;
    using System.Windows.Forms;

    public class JiggleIt : Form
    {
        private bool doJiggle;
        private Thread t;
        private Mutex mtx;
        private Point curLocation;
        private IContainer components;
        private CheckBox chkBox1;

        public JiggleIt()
        {
            this.InitializeComponent();
            t = new Thread(new ThreadStart(Jiggle));
            mtx = new Mutex();
            t.Start();
        }

        private void Jiggle()
        {
            // Set from inside the thread, this lets the process exit when the form closes instead
            // of the endless loop keeping it alive.
            t.IsBackground = true;
            while (true)
            {
                if(doJiggle)
                {
                    curLocation = Control.MousePosition;

                    Rectangle bounds = SystemInformation.VirtualScreen;

                    // With VIRTUALDESK, ABSOLUTE coordinates run 0 to 65535 across the whole
                    // virtual desktop, from its top-left corner. On a 1920-wide desktop, X=960
                    // gives 960*65535/1920 = 32767, the same spot, so the pointer does not visibly move.
                    int x = (curLocation.X - bounds.X) * 65535 / bounds.Width;
                    int y = (curLocation.Y - bounds.Y) * 65535 / bounds.Height;

                    mouse_event((int)(MouseEventFlags.ABSOLUTE | MouseEventFlags.MOVE | MouseEventFlags.VIRTUALDESK), x, y, 0, 0);
                }
                // The flag is checked once per ten-second sleep, so a checkbox change can take up
                // to ten seconds to take effect.
                Thread.Sleep(10 * 1000);
            }
        }

        private void chkBox1_CheckedChanged(object sender, EventArgs e)
        {
            // The assignment stores the new checked state for the worker loop and picks the label
            // that offers the opposite action.
            if(doJiggle = this.chkBox1.Checked)
            {
                this.chkBox1.Text = "Disable Jiggle?";
            }
            else
            {
                this.chkBox1.Text = "Enable Jiggle?";
            }
        }

        /// <summary>
        /// These values follow the Win32 mouse_event constants and are OR-ed together before the
        /// call.
        /// </summary>
        [Flags]
        public enum MouseEventFlags
        {
            LEFTDOWN = 2,
            LEFTUP = 4,
            MIDDLEDOWN = 32,
            MIDDLEUP = 64,
            MOVE = 1,
            ABSOLUTE = 32768,
            VIRTUALDESK = 16384,
            RIGHTDOWN = 8,
            RIGHTUP = 16
        }

        [DllImport("user32.dll")]
        private static extern void mouse_event(int dwFlags, int dx, int dy, int dwData, int dwExtraInfo);

        protected override void Dispose(bool disposing)
        {
            if(disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(JiggleIt));
            this.chkBox1 = new CheckBox();
            base.SuspendLayout();
            manager.ApplyResources(this.chkBox1, "chkBox1");
            this.chkBox1.Name = "chkBox1";
            this.chkBox1.CheckedChanged += new EventHandler(this.chkBox1_CheckedChanged);
            manager.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.chkBox1);
            this.MaximizeBox = false;
            base.Name = "JiggleIt";
            base.ResumeLayout(false);
        }
    }
}
