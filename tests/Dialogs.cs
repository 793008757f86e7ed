using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace MIRETOR.Tests
{
    /// <summary>
    /// Runs code that may show modal message boxes (or run forms) under Xvfb, where nobody
    /// clicks: a WinForms timer closes each open form that <paramref name="close"/> picks
    /// (message boxes by default), or answers each message box with <paramref name="answer"/>,
    /// and records "title: text" of every message box it closes.
    /// The timer does not tick while its own handler runs, so a click made from
    /// <paramref name="close"/> must be posted with BeginInvoke.
    /// </summary>
    static class Dialogs
    {
        public static List<string> Run(Action act, Func<Form, bool> close = null, DialogResult answer = DialogResult.None)
        {
            var seen = new List<string>();
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                var open = new List<Form>();
                foreach (Form f in Application.OpenForms) open.Add(f);
                foreach (Form f in open)
                {
                    bool isBox = f.GetType().Name == "MessageBoxForm";
                    if (!isBox && (close == null || !close(f))) continue;
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (isBox) seen.Add(f.Text + ": " + text?.GetValue(f));
                    if (isBox && answer != DialogResult.None) f.DialogResult = answer;
                    else f.Close();
                }
            };
            timer.Start();
            try { act(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }
    }
}
