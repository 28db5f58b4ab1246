// Stand-ins for the Facebook and Arabic-text plug-ins: the scripts only import their namespaces,
// so each holds one empty internal type for the import to resolve.
namespace Facebook.Unity
{
    internal static class Placeholder { }
}

namespace ArabicSupport
{
    internal static class Placeholder { }
}
