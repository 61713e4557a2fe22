using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MinPhase.Tests
{
    /// <summary>
    /// Answers the modal dialogs that a call opens: a WinForms timer on the test's thread hands
    /// each open dialog to the first step that matches it, once. A dialog that no step takes, or
    /// one still open after ten seconds, is closed and fails the test, so no test can hang.
    /// </summary>
    static class Dialogs
    {
        public class Step
        {
            public Func<Form, bool> Match;
            public Action<Form> Act;
            public int Count;
        }

        public static void Run(Action call, params Step[] steps)
        {
            var handled = new HashSet<Form>();
            var unexpected = new List<string>();
            DateTime deadline = DateTime.Now.AddSeconds(10);
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    Step step = steps.FirstOrDefault(s => s.Match(form));
                    if (DateTime.Now > deadline || step == null)
                    {
                        unexpected.Add(form.Text);
                        form.Close();
                    }
                    else if (handled.Add(form))
                    {
                        step.Count++;
                        form.BeginInvoke(step.Act, form);
                    }
                }
            };
            timer.Start();
            try
            {
                call();
            }
            finally
            {
                timer.Dispose();
            }
            Assert.Empty(unexpected);
        }

        public static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control inner in AllControls(child))
                {
                    yield return inner;
                }
            }
        }

        public static void ClickButton(Form form, string text)
        {
            AllControls(form).OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        /// <summary>A message box, answered with the given button.</summary>
        public static Step MessageBox(string button)
        {
            return new Step { Match = f => f.GetType().Name == "MessageBoxForm", Act = f => ClickButton(f, button) };
        }

        /// <summary>The save dialog: checks that the filter offers filterName, then saves to path.</summary>
        public static Step SaveAs(string path, string filterName)
        {
            return new Step
            {
                Match = f => f.Text == "Save As" && AllControls(f).OfType<ComboBox>().Any(c => c.Items.Contains(filterName)),
                Act = f =>
                {
                    AllControls(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Items.Contains(filterName)).Text = path;
                    ClickButton(f, "Save");
                },
            };
        }

        public static Step Form(string title, Action<Form> act)
        {
            return new Step { Match = f => f.Text == title, Act = act };
        }
    }
}
