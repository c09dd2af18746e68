using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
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
        /// <summary>The settings file the applet keeps for a caption.</summary>
        public static string SettingsFile(string caption)
        {
            return Path.Combine(Path.GetDirectoryName(typeof(CONEXPPApplet).Assembly.Location), "..", "Config", "Pelrevan.CONEXPP.Configuration_" + caption + ".xml");
        }

        /// <summary>Starts the applet; unless told to keep them, the caption's settings start from the defaults.</summary>
        public static CONEXPPApplet Start(string caption, string port, bool keepSettings = false)
        {
            if (!keepSettings)
                File.Delete(SettingsFile(caption));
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

        /// <summary>Selects a tab page of the applet by its field name, as a click on its tab does.</summary>
        public static void Select(CONEXPPApplet applet, string tabPage)
        {
            Get<TabControl>(applet, "tabControl").SelectedTab = Get<TabPage>(applet, tabPage);
            Pump(100);
        }

        /// <summary>Types a command on the Diagnostics page and sends it.</summary>
        public static void Send(CONEXPPApplet applet, string command)
        {
            Get<TextBox>(applet, "textBoxCommand").Text = command;
            Get<Button>(applet, "buttonSend").PerformClick();
            Pump(100);
        }

        /// <summary>Clicks Initialize on Main and waits for the controller to be ready.</summary>
        public static bool Home(CONEXPPApplet applet)
        {
            Button initialize = Get<Button>(Get<MainControl>(applet, "m_main"), "buttonInitialize");
            initialize.PerformClick();
            return PumpUntil(() => initialize.Text == "Disable", 30000);
        }

        /// <summary>The lines of a list box.</summary>
        public static List<string> Lines(ListBox box)
        {
            return box.Items.Cast<object>().Select(item => item.ToString()).ToList();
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
