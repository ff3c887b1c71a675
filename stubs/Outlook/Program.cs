// Stand-in for the mail client, not the real host: loads the add-in as the host does and shows
// its main window. The first argument names the profile; "Outlook" by default.
using System;
using System.Windows.Forms;
using Extensibility;
using Outlook4Gmail.Connect;

namespace OutlookStandIn
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // The host keeps running when an add-in's handler fails, and reports it here.
            Application.ThreadException += (s, e) => ReportAddinError(e.Exception);

            var host = new HostApplication(args.Length > 0 ? args[0] : "Outlook");
            IDTExtensibility2 addin = new ol4gm();
            Array custom = new object[0];
            addin.OnConnection(host, ext_ConnectMode.ext_cm_Startup, null, ref custom);
            addin.OnStartupComplete(ref custom);

            Application.Run(new MainForm(host));

            addin.OnBeginShutdown(ref custom);
            addin.OnDisconnection(ext_DisconnectMode.ext_dm_HostShutdown, ref custom);
        }

        public static void ReportAddinError(Exception e)
        {
            Console.Error.WriteLine("Add-in error: " + e);
        }
    }
}
