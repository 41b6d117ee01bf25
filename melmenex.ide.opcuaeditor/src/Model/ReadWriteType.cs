/*
 * Two-value choice between reading and writing a variable.
 */
namespace melmenex.ide.opcuaeditor.Model
{
    public enum ReadWriteType
    {
        ReadVar, WriteVar
    }
}
