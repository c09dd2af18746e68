/*
 * Routes the mouse events of one control to handlers bound per pair of mouse button and event
 * kind. The constructor builds a table holding every MouseButtons value by every
 * MouseParametersMouseEvent value, all null, and subscribes to five of the control's mouse events.
 * Callers bind handlers through MouseEvents[button][event], using ConvertToMouseButtons to
 * translate the serialized button enum. A click waits while a double-click handler is bound, so
 * that a following double click can suppress it. Wheel events fall back to the Middle row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Threading;

namespace Pelrevan.CONEXPP.AppletToolBox
{
    public class MouseEventManager
    {
        /// <summary>
        /// A null entry means nothing is bound for that button and event; after construction every
        /// pair of defined enum values is present, so the handlers' lookups find a key.
        /// </summary>
        private Dictionary<MouseButtons, Dictionary<MouseParametersMouseEvent, MouseEventHandler>> mouseEvents = null;
        /// <summary>
        /// A replacement table must hold every key the handlers index, or their lookups throw
        /// KeyNotFoundException.
        /// </summary>
        public Dictionary<MouseButtons,Dictionary<MouseParametersMouseEvent,MouseEventHandler>> MouseEvents
        {
            get{return mouseEvents;}
            set{mouseEvents = value;}
        }


        /// <summary>
        /// The control's events are subscribed here once and never unsubscribed.
        /// </summary>
        public MouseEventManager(Control control)
        {
            InitMouseEvents(control);
        }

        private void InitMouseEvents(Control control)
        {
            mouseEvents = new Dictionary<MouseButtons, Dictionary<MouseParametersMouseEvent, MouseEventHandler>>();
            // GetValues includes MouseButtons.None, so events reporting no pressed button, such as
            // a plain wheel turn, still find a row.
            foreach (MouseButtons button in Enum.GetValues(typeof(MouseButtons)))
            {
                Dictionary<MouseParametersMouseEvent,MouseEventHandler> mouseEventDico = new Dictionary<MouseParametersMouseEvent,MouseEventHandler>();
                foreach (MouseParametersMouseEvent mouseEvent in Enum.GetValues(typeof(MouseParametersMouseEvent)))
                {
                    mouseEventDico.Add(mouseEvent, null);
                }
                mouseEvents.Add(button, mouseEventDico);
            }

            control.MouseClick       += new MouseEventHandler(control_MouseClick);
            control.MouseDoubleClick += new MouseEventHandler(control_MouseDoubleClick);
            control.MouseWheel       += new MouseEventHandler(control_MouseWheel);
            control.MouseDown        += new MouseEventHandler(control_MouseDown);
            control.MouseUp          += new MouseEventHandler(control_MouseUp);
        }

        /// <summary>
        /// Nulls every entry but keeps all keys and the control subscriptions, so events are still
        /// received and then ignored.
        /// </summary>
        public void ClearMouseEvents()
        {
            foreach (MouseButtons button in Enum.GetValues(typeof(MouseButtons)))
            {
                foreach (MouseParametersMouseEvent mouseEvent in Enum.GetValues(typeof(MouseParametersMouseEvent)))
                {
                    mouseEvents[button][mouseEvent] = null;
                }
            }
        }

        /// <summary>
        /// Any value not listed, including None, maps to MouseButtons.None.
        /// </summary>
        public static MouseButtons ConvertToMouseButtons(MouseParametersMouseButton button)
        {
            MouseButtons convertedButton = MouseButtons.None;
            switch (button)
            {
                case MouseParametersMouseButton.XButton1:
                    convertedButton = MouseButtons.XButton1;
                    break;
                case MouseParametersMouseButton.XButton2:
                    convertedButton = MouseButtons.XButton2;
                    break;
                case MouseParametersMouseButton.Left:
                    convertedButton = MouseButtons.Left;
                    break;
                case MouseParametersMouseButton.Middle:
                    convertedButton = MouseButtons.Middle;
                    break;
                case MouseParametersMouseButton.Right:
                    convertedButton = MouseButtons.Right;
                    break;
                default:
                    break;
            }
            return convertedButton;
        }

        void control_MouseWheel(object sender, MouseEventArgs e)
        {
            // The pressed button's row is tried before Middle; a wheel up with no button held
            // gives e.Button None, so the None row's Wheelup runs if bound, else Middle's. A zero
            // Delta invokes nothing.
            if (e.Delta > 0 && mouseEvents[e.Button][MouseParametersMouseEvent.Wheelup] != null)
                mouseEvents[e.Button][MouseParametersMouseEvent.Wheelup](sender, e);
            else if (e.Delta < 0 && mouseEvents[e.Button][MouseParametersMouseEvent.Wheeldown] != null)
                mouseEvents[e.Button][MouseParametersMouseEvent.Wheeldown](sender, e);
            else if (e.Delta > 0 && mouseEvents[MouseButtons.Middle][MouseParametersMouseEvent.Wheelup] != null)
                mouseEvents[MouseButtons.Middle][MouseParametersMouseEvent.Wheelup](sender, e);
            else if (e.Delta < 0 && mouseEvents[MouseButtons.Middle][MouseParametersMouseEvent.Wheeldown] != null)
                mouseEvents[MouseButtons.Middle][MouseParametersMouseEvent.Wheeldown](sender, e);
        }

        /// <summary>
        /// Shared between the double-click and click handlers: the first sets it, and the click
        /// wait loop polls it.
        /// </summary>
        private bool isDoubleClick = false;
        void control_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Set before the handler runs so that a click waiting in its loop sees the double
            // click.
            isDoubleClick = true;
            if (mouseEvents[e.Button][MouseParametersMouseEvent.DoubleClick] != null)
                mouseEvents[e.Button][MouseParametersMouseEvent.DoubleClick](sender, e);
        }

        void control_MouseClick(object sender, MouseEventArgs e)
        {
            // Reset on each click so a flag left by an earlier double click does not suppress this
            // one.
            isDoubleClick = false;
            // The wait happens only when this button has a DoubleClick handler; otherwise Click
            // runs at once.
            if (mouseEvents[e.Button][MouseParametersMouseEvent.DoubleClick] != null)
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                // Waits up to SystemInformation.DoubleClickTime milliseconds, sleeping 1 ms per
                // pass; Application.DoEvents dispatches pending messages, so MouseDoubleClick can
                // run inside this loop and set the flag, and other handlers can run meanwhile too.
                while (sw.ElapsedMilliseconds < SystemInformation.DoubleClickTime && !isDoubleClick)
                {
                    Thread.Sleep(1);
                    Application.DoEvents();
                }
            }
            // If the double click arrived during the wait, this click's Click handler is skipped.
            if (!isDoubleClick && mouseEvents[e.Button][MouseParametersMouseEvent.Click] != null)
                mouseEvents[e.Button][MouseParametersMouseEvent.Click](sender, e);
        }

        void control_MouseDown(object sender, MouseEventArgs e)
        {
            // Down and Up use only the pressed button's row, with no Middle fallback.
            if (mouseEvents[e.Button][MouseParametersMouseEvent.Down] != null)
                mouseEvents[e.Button][MouseParametersMouseEvent.Down](sender, e);
        }

        void control_MouseUp(object sender, MouseEventArgs e)
        {
            if (mouseEvents[e.Button][MouseParametersMouseEvent.Up] != null)
                mouseEvents[e.Button][MouseParametersMouseEvent.Up](sender, e);
        }
    }
}
