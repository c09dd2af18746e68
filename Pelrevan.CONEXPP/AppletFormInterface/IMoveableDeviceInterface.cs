namespace Pelrevan.CONEXPP.AppletFormInterface
{
    /// <summary>
    /// Interface for moveable device
    /// </summary>
    public interface IMoveableDeviceInterface
    {
        /// <summary>
        /// Absolute target versus relative step. The step's sign gives the direction, as the step
        /// panels send +value and -value.
        /// </summary>
        void MoveAbsolute(double targetPosition);
        void MoveRelative(double step);
    }
}
