/*
 * Machine identity and time helpers: the serial number of the first baseboard that WMI reports,
 * and a millisecond timestamp.
 */
using System;
using System.Management;

namespace Assistant.Utils {
    public static class SystemIdentity {
        public static string GetMotherBoardSerialNumber() {
            ManagementClass mc = new ManagementClass("WIN32_BaseBoard");
            ManagementObjectCollection moc = mc.GetInstances();
            // Stays empty when WMI returns no baseboard instances; only the first instance is ever
            // read.
            string SerialNumber = "";
            foreach (ManagementObject mo in moc) {
                SerialNumber = mo["SerialNumber"].ToString();
                break;
            }
            return SerialNumber;
        }

        public static long GetTimeStamp() {
            // Measured from DateTime.Now, so the count runs on the local clock rather than UTC.
            var ts = DateTime.Now - new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return Convert.ToInt64(ts.TotalMilliseconds);
        }
    }
}
