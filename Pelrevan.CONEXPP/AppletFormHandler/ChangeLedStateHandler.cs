/*
 * Callback signature for updating a LED: on and off colours, blink mode, interval, enabled flag
 * and controller status text.
 */
using System;
using System.Drawing;
using Pelrevan.CONEXPP.AppletToolBox.Led;

namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void ChangeLedStateHandler(Color onColor, Color offColor, LedBlinkMode blinkMode, TimeSpan interval, bool enabled, string controllerStatus);
}
