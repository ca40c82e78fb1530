/*
 * Names four role types, identified only by the abbreviations declared below.
 */
namespace Common
{
    public enum RoleType
    {
        LSL,
        MRJH,
        JYN,
        NLDS
    }
}
