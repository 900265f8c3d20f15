/*
 * Memory figures from the server, kept as text for display, with the resident size also held as a
 * number.
 */
namespace Assistant.Models {
    public class RedisMemoryModel {
        public string UsedMemory { get; set; }
        public string UsedMemoryRSS { get; set; }
        /// <summary>
        /// The only numeric field here; the tests expect it above zero whenever the model is read
        /// from a live server.
        /// </summary>
        public double UsedMemoryRSSNum { get; set; }
        public string UsedMemoryPeak { get; set; }
        public string TotalSystemMemory { get; set; }
        public string UsedMemoryLua { get; set; }
        public string Maxmemory { get; set; }
        public string MaxmemoryPolicy { get; set; }
        public string MemFragmentationRatio { get; set; }
        public string MemAllocator { get; set; }
    }
}
