/*
 * Receives the sync service's progress callbacks over the duplex pipe and re-raises each one as a
 * Callback event, doing nothing when no handler is attached.
 */
using System;
using Shared.Communication;
using System.ServiceModel;

namespace Outlook4Gmail.Communication
{
    public class CallbackReciever : IStateCallback
    {
        public event EventHandler<CallbackEventArgs> Callback;

        public void UpdateState(int percent, string state)
        {
            if (Callback != null)
                Callback(this, new CallbackEventArgs(percent, state));
        }
    }
}
