/*
 * Device contract for checking a command's error outcome, reading the device error and reading its
 * state.
 */
namespace Pelrevan.CONEXPP.AppletFormInterface
{
    public interface IErrorManagerDeviceInterface
    {
        bool CheckErrorInCommand(string errMsg, string successMsg, string statusMsg, string command);
        string ExecuteGetErrorCommand();
        int checkState();
    }
}
