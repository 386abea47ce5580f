using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using Quanlybanhang;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Quanlybanhang.Tests
{
    // Each test's own copy of the built data file, and answers to the windows that the program opens.
    internal static class TestData
    {
        // Also lets the last test's drawing objects be finalized now, while no window draws (libgdiplus, which
        // Mono's windows draw with, can corrupt its heap when the finalizer frees them during a drawing).
        internal static string NewDataFile()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            string file = Path.Combine(Path.GetTempPath(), "qlbh-" + Guid.NewGuid().ToString("N") + ".mdb");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "vidu.mdb"), file);
            Form1.str_DuongDanDuLieu = file;
            return file;
        }

        // Once a visible window of type T is open, runs the answer on it (the timer keeps ticking in modal loops).
        internal static void Answer<T>(Action<T> answer) where T : Form
        {
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().LastOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Stop();
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        // Once Mono's own file dialog is open and its folder thread has listed the folder, types the file and clicks
        // its Save/Open button (a dialog closed while that thread runs makes the thread fail on the closed window).
        // Unless the program names a folder, the dialog opens in an empty one, where no pictures are drawn in the background.
        internal static void AnswerFileDialog(FileDialog dialog, string file)
        {
            dialog.InitialDirectory = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "qlbh-dialog-" + Guid.NewGuid().ToString("N"))).FullName;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                Form form = (Form)typeof(CommonDialog).GetField("form", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                object view = typeof(FileDialog).GetField("mwfFileView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
                object folders = view.GetType().GetField("vfs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(view);
                Thread worker = (Thread)folders.GetType().GetField("worker", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(folders);
                if (form != null && form.Visible && (worker == null || !worker.IsAlive))
                {
                    timer.Stop();
                    timer.Dispose();
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).Text = file;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog)).PerformClick();
                }
            };
            timer.Start();
        }

        // A user's click on a control that has no PerformClick (labels, panels).
        internal static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        // A user's key press in a control (raises its KeyDown handlers).
        internal static void Key(Control control, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(key) });
        }

        // A window's control by its field name (TabControl pages are not searched by Controls.Find under Mono).
        internal static TControl Find<TControl>(Control parent, string name) where TControl : Control
        {
            return (TControl)parent.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(parent);
        }
    }
}
