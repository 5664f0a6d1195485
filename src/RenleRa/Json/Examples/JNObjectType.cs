/*
 * An enum with one member, BaseClass, whose value is 0.
 */
namespace RenleRa.Json.Examples
{
    public enum JNObjectType
    {
        BaseClass
    }
}
