/*
 * Event data naming an output controller and the kind of event that happened to it; the private
 * setters fix both at construction.
 */
using System;
using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPManagement.OutputManagement
{
    [ComVisible(false)]
    public class VPOutputControllerEventArgs : EventArgs
    {
        public IVPOutputController Controller { get; private set; }
        public EVPOutputControllerEventType EventType { get; private set; }

        public VPOutputControllerEventArgs(IVPOutputController controller, EVPOutputControllerEventType eventType)
        {
            Controller = controller;
            EventType = eventType;
        }
    }
}
