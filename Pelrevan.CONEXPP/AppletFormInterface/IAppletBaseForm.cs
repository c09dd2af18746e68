/*
 * Form contract adding a log, a log source name and text lookup to status reporting.
 */
using System;
using Diagnostics.Logging.Applet;

namespace Pelrevan.CONEXPP.AppletFormInterface
{
    public interface IAppletBaseForm : IStatusContainer
    {
        Log ConexLog { get; }

        String LogSource { get; }

        String GetString(String text);
    }
}
