/*
 * Lets tests run the program's windows on the test thread. A WinForms timer made with each
 * instance ticks every 100 ms and calls Answer, which records and closes message boxes and passes
 * other newly visible forms to the handler registered for their type name. Because the timer runs
 * through the message loop, it also fires inside modal dialogs, so a click that opens ShowDialog
 * returns once a handler closes that dialog. The static helpers pump messages, find controls and
 * private fields, fill Mono's file dialog and build the simulated device folders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace GALVEFEN.RDP.Tests
{
    /// <summary>
    /// Drives the program's windows as a user would: pumps messages, finds controls by name,
    /// and answers each dialog that opens (message boxes are recorded and closed with OK).
    /// </summary>
    public sealed class Ui : IDisposable
    {
        /// <summary>
        /// Text of each message box in the order they appeared; tests compare it with expected
        /// lists.
        /// </summary>
        public readonly List<string> Messages = new List<string>();

        /// <summary>
        /// Keyed by the form's type name without its namespace; registering the same name again
        /// replaces the earlier handler.
        /// </summary>
        private readonly Dictionary<string, Action<Form>> Handlers = new Dictionary<string, Action<Form>>();
        /// <summary>
        /// Forms already answered. A form is added before its handler runs, so a tick during the
        /// handler, while it clicks or pumps, does not run it twice.
        /// </summary>
        private readonly HashSet<Form> Seen = new HashSet<Form>();
        /// <summary>
        /// A Forms timer, not a threading one, so Answer runs on the UI thread, where forms may be
        /// touched.
        /// </summary>
        private readonly System.Windows.Forms.Timer Watch = new System.Windows.Forms.Timer();

        public Ui()
        {
            Watch.Interval = 100;
            Watch.Tick += (s, e) => Answer();
            Watch.Start();
        }

        /// <summary> Runs _Handler once on each window of the named type that opens. </summary>
        public Ui On(string _FormType, Action<Form> _Handler)
        {
            Handlers[_FormType] = _Handler;
            return this;
        }

        private void Answer()
        {
            // Copied to a list first, because a handler that closes or opens forms changes
            // Application.OpenForms during the loop. Forms with no handler stay unseen and are
            // checked again on later ticks.
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !Seen.Contains(f)).ToList())
            {
                Action<Form> Handler;
                // Mono's message box form; its text comes from the private field msgbox_text.
                if (f.GetType().Name == "MessageBoxForm")
                {
                    Seen.Add(f);
                    Messages.Add((string)Field(f, "msgbox_text"));
                    // Closing with OK returns OK to the MessageBox.Show call that opened the box.
                    f.DialogResult = DialogResult.OK;
                    f.Close();
                }
                else if (Handlers.TryGetValue(f.GetType().Name, out Handler))
                {
                    Seen.Add(f);
                    Handler(f);
                }
            }
        }

        /// <summary> Pumps messages until _Done holds; false when _Seconds run out first. </summary>
        public static bool PumpUntil(Func<bool> _Done, int _Seconds = 30)
        {
            DateTime dtEnd = DateTime.Now.AddSeconds(_Seconds);
            // The condition is tested before the deadline, so one that already holds returns true
            // without pumping.
            while (!_Done())
            {
                if (DateTime.Now > dtEnd)
                    return false;
                Application.DoEvents();
                // The short sleep keeps the loop from spinning between pumps.
                Thread.Sleep(20);
            }
            return true;
        }

        public static T Get<T>(Control _Parent, string _Name) where T : Control
        {
            // Searches all nested controls. Single throws when the name matches no control or
            // several, and the cast throws on the wrong type.
            return (T)_Parent.Controls.Find(_Name, true).Single();
        }

        public static void Click(Control _Parent, string _Name)
        {
            Get<Button>(_Parent, _Name).PerformClick();
        }

        public static object Field(object _Obj, string _Name)
        {
            // Walks up the base types, because asking a derived type does not return private
            // fields declared in a base class.
            for (Type t = _Obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(_Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (fi != null)
                    return fi.GetValue(_Obj);
            }
            throw new MissingFieldException(_Obj.GetType().Name, _Name);
        }

        /// <summary> Answers Mono's file dialog with _Path, as if typed and confirmed. </summary>
        public static Action<Form> FileDialogAnswer(string _Path)
        {
            return f =>
            {
                // Takes the one FileDialog held in a private field of the dialog's form; Single
                // throws if there is none or more than one.
                object Dialog = f.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                                 .Select(fi => fi.GetValue(f)).OfType<FileDialog>().Single();
                ((ComboBox)Field(Dialog, "fileNameComboBox")).Text = _Path;
                // Calls the dialog's own Open/Save button handler, as a click on that button
                // would.
                typeof(FileDialog).GetMethod("OnClickOpenSaveButton", BindingFlags.Instance | BindingFlags.NonPublic)
                                  .Invoke(Dialog, new object[] { null, EventArgs.Empty });
            };
        }

        /// <summary> A new devices folder for the USBXpress stand-in, named by RDP1000_DEVICES. </summary>
        public static string NewDevices()
        {
            string sDir = Path.Combine(Path.GetTempPath(), "rdp1000-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(sDir);
            // The variable is process-wide, which is why the device tests must not run in
            // parallel.
            Environment.SetEnvironmentVariable("RDP1000_DEVICES", sDir);
            return sDir;
        }

        /// <summary> Adds a device folder: serial, site, firmware text, page zero and memory. </summary>
        public static string AddDevice(string _Devices, string _Name, string _Serial, string _Firmware, byte[] _PageZero, byte[] _Stored, byte[] _Deleted, double _ClockOffset = 0)
        {
            string sDir = Path.Combine(_Devices, _Name);
            Directory.CreateDirectory(sDir);
            // The serial needs at least five characters: the first two become Prefix and the next
            // three Number. Site is always Test Site.
            File.WriteAllLines(Path.Combine(sDir, "device.txt"), new[] {
                "Prefix=" + _Serial.Substring(0, 2), "Number=" + _Serial.Substring(2, 3), "Site=Test Site",
                "Firmware=" + _Firmware, "ClockOffset=" + _ClockOffset });
            File.WriteAllBytes(Path.Combine(sDir, "pagezero.bin"), _PageZero);
            File.WriteAllBytes(Path.Combine(sDir, "stored.bin"), _Stored);
            File.WriteAllBytes(Path.Combine(sDir, "deleted.bin"), _Deleted);
            return sDir;
        }

        public static byte[] Bytes(int _Count, int _Seed)
        {
            byte[] b = new byte[_Count];
            // A fixed seed gives the same bytes on every call, so tests rebuild expected file
            // contents from the same arguments.
            new Random(_Seed).NextBytes(b);
            return b;
        }

        public void Dispose()
        {
            // Stops answering dialogs; any forms still open are left to their own using blocks.
            Watch.Stop();
            Watch.Dispose();
        }
    }
}
