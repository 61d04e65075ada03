using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace Tests.CommonUtils
{
    /// <summary>
    /// Drives 003's controls as a user would: each test runs on its own UI thread, a control is shown in a form, its
    /// child controls are found by their designer names, and a dialog that opens modally is handled while it is open.
    /// </summary>
    static class Ui
    {
        /// <summary>Runs the test body on a single-threaded apartment thread with a Windows Forms message loop context.</summary>
        public static void Run(Action body)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                // Mono's WindowsFormsSynchronizationContext posts to the thread that first used it, which may be another
                // test's: background workers report back through a context of this thread instead
                bool autoInstall = WindowsFormsSynchronizationContext.AutoInstall;
                WindowsFormsSynchronizationContext.AutoInstall = false;
                Control marshal = new Control();
                marshal.CreateControl();
                SynchronizationContext.SetSynchronizationContext(new ThreadContext(marshal));
                try { body(); }
                catch (Exception ex) { error = ex; }
                finally
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                        form.Dispose();
                    marshal.Dispose();
                    WindowsFormsSynchronizationContext.AutoInstall = autoInstall;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            if (!thread.Join(TimeSpan.FromMinutes(2)))
                throw new TimeoutException("the controls did not finish");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        class ThreadContext : SynchronizationContext
        {
            readonly Control m_marshal;

            public ThreadContext(Control marshal)
            {
                m_marshal = marshal;
            }

            public override void Post(SendOrPostCallback d, object state)
            {
                m_marshal.BeginInvoke(d, state);
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                m_marshal.Invoke(d, state);
            }
        }

        /// <summary>Shows the control in a form, so that it loads and its handlers run as on screen.</summary>
        public static T Show<T>(T control) where T : Control
        {
            Form form = new Form { Width = 640, Height = 480 };
            control.Dock = DockStyle.Fill;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return control;
        }

        /// <summary>Pumps messages until the condition holds (background workers report back through the loop).</summary>
        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("the control did not get there");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>A child control by its designer name.</summary>
        public static T Find<T>(Control owner, string name) where T : Control
        {
            return (T)owner.Controls.Find(name, true).Single();
        }

        /// <summary>A designer field that is no control (menu and tool strip items, image lists).</summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>A left click at a point of the control, as the mouse gives it (down, then up).</summary>
        public static void ClickAt(Control control, int x, int y)
        {
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, x, y, 0);
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
            typeof(Control).GetMethod("OnMouseUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { args });
            Application.DoEvents();
        }

        /// <summary>A click on the check box (state image) in front of a tree node.</summary>
        public static void ClickCheck(TreeView tree, TreeNode node)
        {
            node.EnsureVisible();
            int y = node.Bounds.Y + node.Bounds.Height / 2;
            int x = Enumerable.Range(0, node.Bounds.X).First(i => tree.HitTest(i, y).Location == TreeViewHitTestLocations.StateImage);
            ClickAt(tree, x + 2, y);
        }

        /// <summary>A key pressed while the control has the focus.</summary>
        public static void Press(Control control, Keys key)
        {
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>Clicks a link label's link.</summary>
        public static void Click(LinkLabel label)
        {
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(label, new object[] { new LinkLabelLinkClickedEventArgs(label.Links[0]) });
        }

        [ThreadStatic]
        static int s_depth;

        /// <summary>Runs open (which shows a modal dialog or message box) and hands each form it opens to handle.</summary>
        public static void WithDialogs(Action open, params Action<Form>[] handle)
        {
            // a WithDialogs inside a handler takes the dialogs that open meanwhile
            int depth = ++s_depth;
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            List<Form> opened = new List<Form>();
            Queue<Action<Form>> handlers = new Queue<Action<Form>>(handle);
            Exception error = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => !before.Contains(f) && f.Visible);
                if (dialog == null || depth != s_depth)
                    return;
                before.Add(dialog);
                opened.Add(dialog);
                Action<Form> handler = handlers.Count > 0 ? handlers.Dequeue() : null;
                // run outside the tick (Mono doesn't tick a timer again while its handler runs): a handler's click may
                // open the next dialog modally
                dialog.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        if (handler == null)
                            throw new Exception("unexpected dialog: " + dialog.Text + " " + dialog.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(dialog));
                        handler(dialog);
                    }
                    catch (Exception ex) { error = error ?? ex; dialog.Close(); }
                }));
            };
            timer.Start();
            try { open(); }
            finally
            {
                timer.Dispose();
                s_depth--;
                // a closed dialog left to the finalizer lays out its owner again under Mono, which crashes at exit
                foreach (Form dialog in opened)
                    dialog.Dispose();
            }
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
            if (handlers.Count > 0)
                throw new Exception(handlers.Count + " dialog(s) did not open");
        }

        /// <summary>Answers a message box, keeping "caption: text" (Mono's message box keeps its text in msgbox_text).</summary>
        public static Action<Form> Answer(DialogResult result, List<string> texts = null)
        {
            return box =>
            {
                if (texts != null)
                    texts.Add(box.Text + ": " + Field<string>(box, "msgbox_text"));
                box.DialogResult = result;
            };
        }
    }
}
