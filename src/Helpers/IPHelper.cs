/*
 * Reports the machine's first IPv4 address and a MAC address, and opens a URL through the OS
 * shell. The IP comes from a DNS lookup of the local host name. The MAC lookup tries WMI adapter
 * configurations first and falls back to enumerating network interfaces when that yields nothing.
 */
namespace Zalrilia.PC.Common.Helpers
{
    public class IPHelper
    {
        /// <summary>
        /// The address comes from GetLocalIP in both branches.
        /// </summary>
        public static string GetIP(string ipSite = "",string startString = "",string endString = "")
        {
            try {
                return GetLocalIP();
            } catch {
                return GetLocalIP();
            }
        }

        public static string GetMACAddress() {
            string mac = GetMACAddressByService();
            // A null or whitespace WMI result, including the empty string returned on any WMI
            // failure, triggers the interface-based fallback; the two sources format addresses
            // differently, colon-separated from WMI versus bare hex digits from PhysicalAddress.
            if(string.IsNullOrWhiteSpace(mac)) {
                mac = GetMACAddressByNetwork();
            }

            return mac;
        }

        /// <summary>
        /// 获取Mac地址
        /// </summary>
        private static string GetMACAddressByService() {
            string strMac = string.Empty;
            try {
                System.Management.ManagementClass mc;//用于查询一些如系统信息的管理对象
                System.Management.ManagementObjectCollection moc;//用于查询一些如系统信息的管理对象的集合
                        mc = new System.Management.ManagementClass("Win32_NetworkAdapterConfiguration");
                        moc = mc.GetInstances();
                        foreach(System.Management.ManagementObject mo in moc)
                            {
                                // Takes the first adapter with IP enabled; a missing or null
                                // property throws and is caught below, giving an empty string.
                                if((bool)mo["IPEnabled"])
                                    {
                                        strMac = mo["MacAddress"].ToString();
                                        break;
                                    }
                            }
            } catch {
                strMac = string.Empty;
            }

            return strMac;

        }

        /// <summary>
        /// 通过Network获取Mac地址
        /// </summary>
        public static string GetMACAddressByNetwork()
        {
            System.Net.NetworkInformation.NetworkInterface[] nics = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

            foreach(System.Net.NetworkInformation.NetworkInterface n in nics) {
                string macAddress = n.GetPhysicalAddress().ToString();
                // Returns the first interface, in enumeration order, that is up and has a
                // non-empty hardware address; empty string when none qualifies.
                if(!string.IsNullOrEmpty(macAddress)
                   && n.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up) {
                    return macAddress;
                }
            }
            return string.Empty;
        }
        public static void OpenWebAddress(string url)
        {
            System.Diagnostics.Process.Start(url);
        }
        private static string GetLocalIP()
        {
            string hostName = System.Net.Dns.GetHostName();  //获取主机名称
            //获取主机IP地址，IPAddress类用于处理IP地址
            System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(hostName);
            // Only IPv4 entries count, and the first in DNS result order wins; "-" is returned
            // when the host has none, while lookup exceptions propagate to the caller.
            foreach(System.Net.IPAddress ip in ipEntry.AddressList) {
                if(ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork) {
                    return ip.ToString();
               }
            }
            return "-";
        }
    }
}
