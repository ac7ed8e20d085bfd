// Stand-in for the obfuscator's string runtime that NewC.GetText and GenMp3File.GetString call.
// By the owner's rule it decodes nothing: it returns the string's number as text.
using System.Globalization;

namespace wZtbGGwg05Pvc5c79g
{
    public static class JT73iaIoHc6ibDckMt
    {
        public static object eg91AmMI1b(int id)
        {
            return id.ToString(CultureInfo.InvariantCulture);
        }
    }
}
