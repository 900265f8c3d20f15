/*
 * CPU time figures for the server process and its children, kept as text.
 */
namespace Assistant.Models {
    public class RedisCpuModel {
        public string UsedCpuSys { get; set; }
        public string UsedCpuUser { get; set; }
        public string UsedCpuSysChildren { get; set; }
        public string UsedCpuUserChildren { get; set; }
    }
}
