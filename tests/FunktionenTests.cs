/*
 * Exercises the window helpers on real Windows Forms objects: dragging by the cursor, rounding
 * corners and the update check. The update test points the default web proxy at a local listener
 * on port 18765, so requests through that proxy get the listener's answer. A timer answers the box
 * that CheckUpdate shows, so the call can return.
 */
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using Xunit;

namespace DyingLightTrainer
{
    // One class: the Windows Forms tests share the cursor and the open forms, so they run one after another.
    public class FunktionenTests
    {
        [Fact]
        public void DragMovesTheFormByTheCursorOffsetUntilMouseUp()
        {
            var form = new Form {Left = 100, Top = 80};
            Cursor.Position = new Point(150, 120);
            Funktionen.MoveMouseDown(form);
            Cursor.Position = new Point(190, 150);
            Funktionen.MoveMouseMove(form);
            // The cursor sat 50 right of and 40 below the form's corner, so at 190,150 the form
            // moves to 140,110.
            Assert.Equal(new Point(140, 110), form.Location);
            Funktionen.MoveMouseUp();
            Cursor.Position = new Point(300, 300);
            // After MouseUp, moving the cursor leaves the form where it was.
            Funktionen.MoveMouseMove(form);
            Assert.Equal(new Point(140, 110), form.Location);
        }

        [Fact]
        public void AbrundenCutsTheCornersOff()
        {
            var control = new Control {Width = 100, Height = 60};
            Funktionen.abrunden(control, 0, 0, control.Width, control.Height, 20);
            // The centre lies inside the region and the corner pixel lies outside it.
            Assert.True(control.Region.IsVisible(50, 30));
            Assert.False(control.Region.IsVisible(0, 0));
        }

        [Fact]
        public void CheckUpdateAsksOnlyWhenTheServerHasANewerVersion()
        {
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:18765");
            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://*:18765/");
                server.Start();
                // Appending .1 makes the server's version newer. Equal versions, even with a
                // trailing newline, show no box.
                Assert.Equal("Update available", CaptionShownBy(server, Application.ProductVersion + ".1"));
                Assert.Null(CaptionShownBy(server, Application.ProductVersion));
                Assert.Null(CaptionShownBy(server, Application.ProductVersion + "\n"));
            }
            // With no listener answering, a box still appears, and its caption is empty.
            Assert.Equal("", CaptionShownBy(null));
        }

        // Runs CheckUpdate while the server answers with the version, and returns the caption of the box it shows, answered No.
        private static string CaptionShownBy(HttpListener server, string version = null)
        {
            server?.BeginGetContext(result =>
            {
                var context = server.EndGetContext(result);
                var body = System.Text.Encoding.ASCII.GetBytes(version);
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }, null);
            string caption = null;
            // A Forms timer ticks on the UI thread while the modal box runs its message loop, and
            // setting DialogResult closes the box.
            var timer = new Timer {Interval = 100};
            timer.Tick += (sender, e) =>
            {
                if (Application.OpenForms.Count > 0)
                {
                    var box = Application.OpenForms[0];
                    caption = box.Text;
                    box.DialogResult = DialogResult.No;
                }
            };
            timer.Start();
            Funktionen.CheckUpdate();
            timer.Dispose();
            return caption;
        }
    }
}
