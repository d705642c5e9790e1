/*
 * Adds XElement.ElementAt: the element child at a zero-based index, counting elements only. An
 * index out of range throws.
 */
namespace Orange.UpdateConfiguration
{
    using System.Linq;
    using System.Xml.Linq;

    public static class XElementExtensions
    {
        public static XElement ElementAt(this XElement element, int index)
        {
            return element.Elements().ElementAt(index);
        }
    }
}
