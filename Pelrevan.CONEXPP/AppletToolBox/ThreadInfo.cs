/*
 * Holds a thread together with three related string values and has no behaviour of its own.
 */
using System.Threading;

namespace Pelrevan.CONEXPP.AppletToolBox{
    // Thread Info
    public class ThreadInfo
    {
        public Thread m_threadForCycle;
        public string m_targetValue;
        public string m_listBoxStatusValue;
        public string m_currentLoopValue;
    }
}
