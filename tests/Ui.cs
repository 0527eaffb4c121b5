using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ixdetia.Tests
{
    /// <summary>
    /// Runs test bodies on one UI thread with a message loop, as the program runs its forms, and
    /// answers the message boxes that the screens show, keeping their texts.
    /// </summary>
    static class Ui
    {
        public static readonly List<string> Messages = new List<string>();
        static Form invoker;

        static Ui()
        {
            // the thread must not touch this class's static fields before this constructor ends
            ManualResetEvent ready = new ManualResetEvent(false);
            Form loop = null;
            Thread thread = new Thread(() =>
            {
                loop = new Form();
                IntPtr handle = loop.Handle;
                System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 };
                answer.Tick += delegate
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                    {
                        Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box));
                        box.DialogResult = DialogResult.OK;
                    }
                };
                answer.Start();
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            invoker = loop;
        }

        public static void Run(Action body)
        {
            Exception error = null;
            invoker.Invoke((MethodInvoker)delegate
            {
                Messages.Clear();
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
                // closing a screen may open another (AddStorage reopens Storage)
                for (int i = 0; i < 5; i++)
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != invoker).ToList())
                    {
                        form.Close();
                    }
                    Application.DoEvents();
                }
            });
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>Keeps the message loop going until the condition holds.</summary>
        public static void WaitFor(Func<bool> condition, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < 20000, "timed out waiting for " + what);
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Runs open, which shows a form of type T, modal or not; once that form is shown and its
        /// grid, if it has one, is filled, runs check on it inside its message loop and closes it.
        /// Waiting inside the tick could hold a request's wait dialog open, whose loop is the one
        /// that ticks until the grid is filled.
        /// </summary>
        public static void Opens<T>(Action open, Action<T> check) where T : Form
        {
            Exception error = null;
            bool done = false;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null || Find<DataGridView>(form)?.RowCount == 0)
                {
                    return;
                }
                timer.Stop();
                try
                {
                    check(form);
                }
                catch (Exception e)
                {
                    error = e;
                }
                done = true;
                form.Close();
            };
            timer.Start();
            open();
            WaitFor(() => done, typeof(T).Name);
            timer.Dispose();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        public static T Find<T>(Control root, string name = null) where T : Control
        {
            foreach (Control control in root.Controls)
            {
                if (control is T && (name == null || control.Name == name))
                {
                    return (T)control;
                }
                T found = Find<T>(control, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>The grid of a DataGrideUtile screen, once its page has been loaded.</summary>
        public static DataGridView LoadedGrid(Form form)
        {
            DataGridView grid = Find<DataGridView>(form);
            WaitFor(() => grid.RowCount > 0, form.Name + " rows");
            return grid;
        }

        public static List<string> Column(DataGridView grid, string name)
        {
            return grid.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[name].Value + "").ToList();
        }

        /// <summary>Raises a protected event method (OnKeyDown, OnClick, OnCellClick) as a user would.</summary>
        public static void Raise(Control control, string method, EventArgs args)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { args.GetType() }, null).Invoke(control, new object[] { args });
        }
    }
}
