/*
 * Polling device contract: error handling and moves, plus a polling interval, start and stop
 * polling, state and position refresh, and a motion query.
 */
namespace Pelrevan.CONEXPP.AppletFormInterface
{
    public interface ICyclicMotionDeviceInterface : IErrorManagerDeviceInterface, IMoveableDeviceInterface
    {
            int PollingInterval { get; }
            void UpdateControllerState();
            void UpdateCurrentPosition();
            bool IsMoving();
            void StartPolling();
            void StopPolling();
    }
}
