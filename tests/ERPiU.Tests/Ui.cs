using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace ERPiU.Tests
{
    /// <summary>
    /// One UI thread with a message loop for every form the tests open, and reflection access to
    /// the forms' private controls and handlers.
    /// </summary>
    static class Ui
    {
        static Control _marshal;

        static Ui()
        {
            // The thread must not touch this class's statics while this constructor runs.
            ManualResetEvent ready = new ManualResetEvent(false);
            Control marshal = null;
            Thread t = new Thread(() =>
            {
                marshal = new Control();
                IntPtr h = marshal.Handle;
                ready.Set();
                Application.Run();
            });
            t.SetApartmentState(ApartmentState.STA);
            t.IsBackground = true;
            t.Start();
            ready.WaitOne();
            _marshal = marshal;
        }

        public static void Run(Action action)
        {
            _marshal.Invoke(action);
        }

        public static T Run<T>(Func<T> func)
        {
            return (T)_marshal.Invoke(func);
        }

        /// <summary>
        /// Acts on the next modal form of type T (found by its type name) once it is shown, from the UI
        /// thread, while the caller is blocked in ShowDialog.
        /// </summary>
        public static void OnDialog(string typeName, Action<Form> act)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                for (int i = 0; i < 200; i++)
                {
                    Thread.Sleep(100);
                    bool done = (bool)_marshal.Invoke(new Func<bool>(() =>
                    {
                        Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == typeName && x.Visible);
                        if (f == null) return false;
                        act(f);
                        return true;
                    }));
                    if (done) return;
                }
            });
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static object Call(object owner, string method, params object[] args)
        {
            MethodInfo m = owner.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                                .First(x => x.Name == method && x.GetParameters().Length == args.Length);
            try { return m.Invoke(owner, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }
    }
}
