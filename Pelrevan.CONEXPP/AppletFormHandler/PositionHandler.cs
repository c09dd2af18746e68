/*
 * Callback signature carrying one position for each moveable device, keyed by the device.
 */
using System.Collections.Generic;
using Pelrevan.CONEXPP.AppletFormInterface;

namespace Pelrevan.CONEXPP.AppletFormHandler
{
    public delegate void PositionHandler(Dictionary<IMoveableDeviceInterface, double> positions);
}
