using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IEZoneAnalyzer3.Tests
{
    // Tests share Mono's file-backed registry, which the test command points at a temporary folder.
    static class TestHelpers
    {
        public const string sInternetSettings = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Internet Settings";
        public const string sPolicySettings = @"SOFTWARE\Policies\Microsoft\Windows\CurrentVersion\Internet Settings";

        public static void ResetRegistry()
        {
            foreach (RegistryKey hive in new RegistryKey[] { Registry.CurrentUser, Registry.LocalMachine })
                foreach (string sKey in new string[] { @"SOFTWARE\Microsoft", @"SOFTWARE\Policies", @"SOFTWARE\Wow6432Node" })
                    hive.DeleteSubKeyTree(sKey, false);
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Dispose();
        }

        public static void SetValue(RegistryKey hive, string sKey, string sName, object value, RegistryValueKind kind = RegistryValueKind.DWord)
        {
            using (RegistryKey key = hive.CreateSubKey(sKey))
                key.SetValue(sName, value, kind);
        }

        public static T Field<T>(object o, string sName)
        {
            return (T)o.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static object Call(object o, string sName, params object[] args)
        {
            return o.GetType().GetMethod(sName, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, args);
        }

        // Clicks a form's button or tool strip item, found by its field name.
        public static void Click(Form form, string sControl)
        {
            object control = Field<object>(form, sControl);
            if (control is ToolStripItem)
                ((ToolStripItem)control).PerformClick();
            else
                ((Button)control).PerformClick();
        }

        public static T OpenForm<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().Single();
        }

        // Answers the next form that matches once it is shown, from a timer on this thread, so a
        // modal dialog opened by the code under test can be answered.
        public static void WhenShown(Func<Form, bool> match, Action<Form> answer)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
                if (form != null)
                {
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        // Closes the next message box and keeps its text.
        public static List<string> AnswerMessageBox()
        {
            List<string> texts = new List<string>();
            WhenShown(f => f.GetType().Name == "MessageBoxForm", f => { texts.Add(Field<string>(f, "msgbox_text")); f.Close(); });
            return texts;
        }

        // Types the file name into the next open or save dialog and confirms it.
        public static void AnswerFileDialog(string sFileName)
        {
            WhenShown(f => f.GetType().Name == "DialogForm", f =>
            {
                Label label = f.Controls.OfType<Label>().Single(l => l.Text == "File name:");
                f.Controls.OfType<ComboBox>().OrderBy(c => Math.Abs(c.Top - label.Top)).First().Text = sFileName;
                f.Controls.OfType<Button>().Single(b => b.Text == "Save" || b.Text == "Open").PerformClick();
            });
        }
    }
}
