/*
 * Opens a borderless window that the user drags with the mouse, rounds its corners once it has
 * loaded, then checks for an update.
 */
using System;
using System.Windows.Forms;

namespace DyingLightTrainer
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var form = new Form {FormBorderStyle = FormBorderStyle.None};
            form.MouseDown += (sender, e) => Funktionen.MoveMouseDown(form);
            form.MouseMove += (sender, e) => Funktionen.MoveMouseMove(form);
            form.MouseUp += (sender, e) => Funktionen.MoveMouseUp();
            // The rounding waits for Load so it uses the form's own Width and Height, and
            // CheckUpdate runs after it.
            form.Load += (sender, e) =>
            {
                Funktionen.abrunden(form, 0, 0, form.Width, form.Height, 30);
                Funktionen.CheckUpdate();
            };
            Application.Run(form);
        }
    }
}
