/*
 * Selects which log files to work with: all, system, service or runtime, with Undefine at 0 for an
 * unset value.
 */
namespace Protos.OS.Log {
    public enum LogFileType {
        [Google.Protobuf.Reflection.OriginalName("Undefine")] Undefine = 0,
        [Google.Protobuf.Reflection.OriginalName("All")] All = 1,
        [Google.Protobuf.Reflection.OriginalName("System")] System = 2,
        [Google.Protobuf.Reflection.OriginalName("Service")] Service = 3,
        [Google.Protobuf.Reflection.OriginalName("Runtime")] Runtime = 4,
    }
}
