/*
 * Device contract reading an axis's model and serial numbers with an error string, plus a
 * controller address.
 */
namespace Pelrevan.CONEXPP.AppletFormInterface
{
    public interface IAxisDeviceInterface
    {
        int GetAxisInformations(int axis, out string modelNumber, out string serialNumber, out string errstring);
        
        int GetControllerAddress();
    }
}
