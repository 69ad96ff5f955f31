using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using symetor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CALVITIX.Tests
{
    /// <summary>
    /// The program as Main starts it, against the stand-in card; the frames the card prints on
    /// standard output are what it received.
    /// </summary>
    public sealed class Card : IDisposable
    {
        private static readonly StringWriter output = new StringWriter();

        static Card()
        {
            Console.SetOut(TextWriter.Synchronized(output));
        }

        public MainForm Main;

        public Card(string cardFrames = null)
        {
            Environment.SetEnvironmentVariable("CARD_FRAMES", cardFrames);
            Program.EXE_PATH = AppDomain.CurrentDomain.BaseDirectory;
            lock (output)
            {
                output.GetStringBuilder().Clear();
            }
            Main = new MainForm();
            Program.mMainForm = Main;
        }

        /// <summary>
        /// The frames the card has received so far, one hex line each.
        /// </summary>
        public static string[] Frames()
        {
            lock (output)
            {
                return output.ToString().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Trim()).ToArray();
            }
        }

        public static void Clear()
        {
            Thread.Sleep(50);
            lock (output)
            {
                output.GetStringBuilder().Clear();
            }
        }

        /// <summary>
        /// Runs the message loop until the condition holds or two seconds pass.
        /// </summary>
        public static bool Pump(Func<bool> until)
        {
            DateTime end = DateTime.Now.AddSeconds(2);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return until();
        }

        /// <summary>
        /// Answers each message box shown while action runs with the given result; returns their count.
        /// </summary>
        public static int Answer(DialogResult result, Action action)
        {
            int shown = 0;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 20 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                    {
                        shown++;
                        f.DialogResult = result;
                    }
                };
                timer.Start();
                action();
            }
            return shown;
        }

        public static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public static void Call(object owner, string name)
        {
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, new object[] { null, EventArgs.Empty });
        }

        public void Dispose()
        {
            Main.hxComm.ExitCommuLoop();
            Main.Dispose();
        }
    }
}
