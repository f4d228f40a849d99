using System;
using System.Xml.Linq;
using JetBrains.Annotations;

namespace MelreNex.CyleBex.Shared.SharedExtensions {
    #region Linq To Xml Helper Extensions
    /*usage example: 
             * <Customer Age="34" Gender="Female" />
         * 
             // Returns "34"
             string customerAge = customerElem.AttributeValue("Age");
         * */

    /// <summary>
    /// 
    /// Added XElement extention methods to
    ///  1) Returns the value of the specified Attribute
    ///  2) Returns the textual value of the given element (or null
    ///     if element doesn't exist)
    ///  3) Allows you to search for sub-element values easily
    ///     by giving the chain of element names
    /// </summary>
    /// 
    public static class LinqToXmlExtensions {

        /// <summary>
        /// 
        /// Returns attribute value or null if attribute doesn't exist
        /// 
        /// Returns the VALUE of the given attribute or null if it doesn't exist.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="attributeName"></param>
        /// <returns></returns>
        [CanBeNull]
        public static String AttributeValue(this XElement e, String attributeName) {
            // Attribute lookup is by exact name, including namespace; a missing attribute gives
            // null, not an empty string.
            var attr = e.Attribute(attributeName);
            return attr == null ? null : attr.Value;
        }


        /// <summary>
        /// Returns the VALUE of the child element with the given name.
        /// This is null if the element doesn't exist.
        /// Useful for easily bailing out.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="childElementName"></param>
        /// <returns></returns>
        [CanBeNull]
        public static String ElementValue(this XElement e, String childElementName) {
            var child = e.Element(childElementName);
            // Value concatenates all descendant text, not just the element's own direct text.
            return child == null ? null : child.Value; 
        }

        /// <summary>
        /// Access the first matching sub child element under the given
        /// XElement and returns the value of the matching child XElement.
        /// 
        /// SubElementValue(e, "B") returns the same value as e.Element("B").Value
        /// 
        /// and SubElementValue(e, "B", "C") returns the same as e.Element("B").Element("C").Value
        /// and returns null if either the B or C elements don't exist.
        /// 
        /// NOTE: NO XPath wildcarding or similar is done here, we simply match
        /// the given element names one level at a time.
        /// </summary>
        /// <param name="e"></param>
        /// <param name="elementNames"></param>
        /// <returns></returns> 
        [CanBeNull]
        public static String SubElementValue(this XElement e, [NotNull] params String[] elementNames) {
            if (e == null) {
                throw new ArgumentNullException("e");
            }
            // With no names given, the starting element's own value is returned.
            var currElement = e;
            foreach (string eName in elementNames) {
                // Element picks only the first child with that name at each level; later siblings
                // are never searched.
                currElement = currElement.Element(eName);
                if (currElement == null)
                    return null;
            }
            return currElement.Value;
        }
    }
    #endregion
}
