using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Pelrevan.CONEXPP;

namespace CONEXPP.Tests
{
    /// <summary>
    /// Starts CONEXPPApplet as the start program does, on this thread, and reaches its controls.
    /// </summary>
    public static class AppletHost
    {
        public static CONEXPPApplet Start(string caption, string port)
        {
            var applet = new CONEXPPApplet();
            applet.EnableLog(true);
            applet.StartApplet(new[] { "Caption", "InstrumentKey" }, new[] { caption, port });
            applet.Show();
            Pump(200);
            return applet;
        }

        public static void Stop(CONEXPPApplet applet)
        {
            applet.StopApplet();
            Pump(100);
        }

        /// <summary>Runs the form's messages for a while.</summary>
        public static void Pump(int milliseconds)
        {
            for (int waited = 0; waited < milliseconds; waited += 20)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>Runs the form's messages until the condition holds or the time is up.</summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 10000)
        {
            for (int waited = 0; !condition(); waited += 20)
            {
                if (waited >= milliseconds) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        /// <summary>A field of the applet or of one of its controls, found by name.</summary>
        public static T Get<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (field != null) return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }
    }
}
