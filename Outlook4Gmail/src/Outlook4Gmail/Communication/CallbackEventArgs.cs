/*
 * Carries one progress report from the sync service: a percentage and a status text, both set once
 * by the constructor.
 */
using System;
using Shared.Communication;
using System.ServiceModel;

namespace Outlook4Gmail.Communication
{
    public class CallbackEventArgs : EventArgs
    {
        public int Percent { get; set; }
        public string State { get; set; }

        public CallbackEventArgs(int percent, string state)
        {
            Percent = percent;
            State = state;
        }
    }
}
