/*
 * Status display contract: add text to a status list box and set the status bar text.
 */
using System;

namespace Pelrevan.CONEXPP.AppletFormInterface
{
    public interface IStatusContainer
    {
        void UpdateStatusListbox(String status);
        void InsertTextInStatusListBox(String msgString);
        String StatusBarText { set; }

    }
}
