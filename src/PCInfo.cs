using System;

namespace symetor
{
    /// <summary>
    /// Plain text about this computer, for the system information file that Register exports.
    /// </summary>
    static class PCInfo
    {
        public static string GetLocalInfo()
        {
            return "Machine: " + Environment.MachineName + "\r\n"
                + "User: " + Environment.UserName + "\r\n"
                + "OS: " + Environment.OSVersion + "\r\n"
                + "Processors: " + Environment.ProcessorCount + "\r\n";
        }
    }
}
