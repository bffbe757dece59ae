// Stand-in for MiniJSON: the scripts only import its namespace.
namespace MiniJSON
{
    public static class Json { }
}
