// Stand-in for the Newtonsoft.Json package's internal IXmlNode, which the package does not expose; the copied
// XML interfaces in src/Newtonsoft only need the type.
namespace Newtonsoft.Json.Converters
{
    internal interface IXmlNode
    {
    }
}
