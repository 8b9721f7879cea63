using System;

namespace Belvidex.Components.Crm.BusinessObjects.Logging
{
    /// <summary>
    /// Logs messages to the trace listeners that the configuration names.
    /// </summary>
    public class Trace
    {
        private static readonly Trace current = new Trace();

        public static Trace Current
        {
            get { return current; }
        }

        public void LogMessage(string message)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0:u} {1}", DateTime.Now, message));
        }
    }
}
