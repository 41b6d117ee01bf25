/*
 * Chooses the sort key of a file listing (name, modified time or type) and its direction. Both
 * default to 0, which gives ascending by file name.
 */
namespace Protos.OS.File {
    public enum FsListOrderBy {
        [Google.Protobuf.Reflection.OriginalName("FileName")] FileName = 0,
        [Google.Protobuf.Reflection.OriginalName("ModifiedTime")] ModifiedTime = 1,
        [Google.Protobuf.Reflection.OriginalName("FileType")] FileType = 2,
    }
    public enum FsListOrderType {
        [Google.Protobuf.Reflection.OriginalName("ASC")] Asc = 0,
        [Google.Protobuf.Reflection.OriginalName("DESC")] Desc = 1,
    }
}
