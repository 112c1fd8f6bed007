/*
 * Supplies helpers for a borderless window: dragging it with the mouse, clipping it to a rounded
 * rectangle, and asking a server whether a newer version exists. The drag methods share static
 * state, so MoveMouseDown must run before MoveMouseMove has any effect, and MoveMouseUp ends the
 * drag. Form members are reached by late binding, so any object with settable Left and Top
 * properties works.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace DyingLightTrainer
{
    internal static class Funktionen
    {
        /// <summary>
        /// One shared flag and offset pair for the whole program, so only one drag can be tracked
        /// at a time.
        /// </summary>
        private static bool drag;
        private static int mousex = 0;
        private static int mousey = 0;

        public static void MoveMouseDown(object Form)
        {
            drag = true;
            // Stores the cursor's offset inside the form: with the cursor at X 500 and Left 420,
            // mousex becomes 80.
            mousex = Conversions.ToInteger(Operators.SubtractObject(Cursor.Position.X, NewLateBinding.LateGet(Form, null, "Left", new object[0],
                null, null, null)));
            mousey = Conversions.ToInteger(Operators.SubtractObject(Cursor.Position.Y, NewLateBinding.LateGet(Form, null, "Top", new object[0],
                null, null, null)));
        }

        public static void MoveMouseMove(object Form)
        {
            if (drag)
            {
                // Keeps the grab offset fixed: with mousex 80, moving the cursor to X 600 sets
                // Left to 520. Checked arithmetic throws OverflowException instead of wrapping.
                NewLateBinding.LateSet(Form, null, "Top",
                    new object[] {checked(Cursor.Position.Y - mousey)}, null, null);
                NewLateBinding.LateSet(Form, null, "Left",
                    new object[] {checked(Cursor.Position.X - mousex)}, null, null);
            }
        }

        public static void MoveMouseUp()
        {
            drag = false;
        }

        /// <summary>
        /// Builds the outline from four straight edges joined by quarter arcs clockwise from the
        /// top edge. Each arc box is radius by radius, so each corner curve has a diameter of
        /// radius.
        /// </summary>
        public static void abrunden(object was, int x, int y, int width, int height, int radius)
        {
            var graphicsPath = new GraphicsPath();
            checked
            {
                graphicsPath.AddLine(x + radius, y, x + width - radius, y);
            }
            graphicsPath.AddArc(checked(x + width - radius), y, radius, radius, 270f, 90f);
            checked
            {
                graphicsPath.AddLine(x + width, y + radius, x + width, y + height - radius);
            }
            checked
            {
                graphicsPath.AddArc(x + width - radius, y + height - radius, radius, radius, 0f, 90f);
            }
            checked
            {
                graphicsPath.AddLine(x + width - radius, y + height, x + radius, y + height);
            }
            graphicsPath.AddArc(x, checked(y + height - radius), radius, radius, 90f, 90f);
            checked
            {
                graphicsPath.AddLine(x, y + height - radius, x, y + radius);
            }
            graphicsPath.AddArc(x, y, radius, radius, 180f, 90f);
            graphicsPath.CloseFigure();
            // Assigns the clip region by late binding, which matches the member name without
            // regard to case.
            NewLateBinding.LateSet(was, null, "region", new object[]
            {
                new Region(graphicsPath)
            }, null, null);
            graphicsPath.Dispose();
        }

        public static void CheckUpdate()
        {
            try
            {
                string text;
                using (var httpWebResponse = WebRequest.Create("http://trainer-downloads.example/attachment.php?aid=2202").GetResponse())
                using (var streamReader = new StreamReader(httpWebResponse.GetResponseStream()))
                {
                    text = streamReader.ReadToEnd();
                }
                // The trimmed response body must parse as a version such as 1.3; text that does
                // not parse throws and lands in the catch below.
                if (new Version(text.Trim()) > new Version(Application.ProductVersion))
                {
                    var dialogResult = MessageBox.Show(
                        "There is a new version available. Do you want to visit the Downloadthread?", "Update available",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dialogResult == DialogResult.Yes)
                    {
                        Process.Start("http://trainer-downloads.example/showthread.php?tid=3407");
                    }
                }
            }
            catch (Exception)
            {
                // Network errors and unparsable replies both show this same message.
                MessageBox.Show("Updateserver not available or there is a problem with you connection");
            }
        }
    }
}
