/*
 * Distinguishes the initial memory configuration (0) from a custom one (1).
 */
namespace Protos.OS.Memory {
    public enum MemoryConfigType {
        [Google.Protobuf.Reflection.OriginalName("InitConfig")] InitConfig = 0,
        [Google.Protobuf.Reflection.OriginalName("CustomConfig")] CustomConfig = 1,
    }
}
