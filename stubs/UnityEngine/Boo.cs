// A plain stand-in for the Boo runtime that Unity ships for its scripts: only the string join that
// the scripts call.
namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        public static string op_Addition(string text, object value)
        {
            return text + value;
        }
    }
}
