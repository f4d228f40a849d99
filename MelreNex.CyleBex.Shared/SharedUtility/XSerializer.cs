using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace MelreNex.CyleBex.Shared.SharedUtility {
    /// <summary>
    ///  This must meet the 
    ///  <a href = "http://go.microsoft.com/fwlink/?LinkId=179457">
    ///   XmlSerializer Constructor (Type) security guideline
    ///  </a>. of Microsoft. For more information please go the link referenced.
    /// </summary>
    /// <typeparam name="T">The deriving class to be serialized as per the XmlSerializer</typeparam>
    public class XSerializer<T> where T : new() {

        /// <summary>
        /// One serializer is built per wrapper and reused for every call, so keep an instance alive
        /// rather than creating one per use; building an XmlSerializer for a type is costly.
        /// </summary>
        private readonly XmlSerializer _innerSerializer;

        /// <summary>
        ///  Constructor
        /// </summary>
        public XSerializer() {
            // Building the serializer here makes a type that XmlSerializer cannot handle fail at
            // construction, before any stream is touched.
            _innerSerializer = new XmlSerializer(typeof(T));
        }
        /// <summary>
        ///  Can deserialize
        /// </summary>
        /// <param name = "xmlReader">xmlReader</param>
        /// <returns>XmlReader</returns>
        public bool CanDeserialize(XmlReader xmlReader) {
            // Only checks whether the reader is positioned on an element this serializer
            // recognizes as the root; it does not validate the rest of the document.
            return _innerSerializer.CanDeserialize(xmlReader);
        }
        /// <summary>
        ///  Serialize
        /// </summary>
        /// <param name = "stream">stream</param>
        /// <param name = "obj">obj</param>
        public void Serialize(Stream stream, T obj) {
            // The stream is neither flushed nor closed here; the caller owns it and decides when
            // it ends.
            _innerSerializer.Serialize(stream, obj);
        }

        /// <summary>
        ///  Serialize
        /// </summary>
        /// <param name = "stream">stream</param>
        /// <param name = "obj">obj</param>
        /// <param name = "xmlSerializerNamespaces">xmlSerializerNamespaces</param>
        public void Serialize(Stream stream, T obj, XmlSerializerNamespaces xmlSerializerNamespaces) {
            _innerSerializer.Serialize(stream, obj, xmlSerializerNamespaces);
        }
        /// <summary>
        ///  Serialize
        /// </summary>
        /// <param name = "textWriter">textWriter</param>
        /// <param name = "obj">obj</param>
        public void Serialize(TextWriter textWriter, T obj) {
            _innerSerializer.Serialize(textWriter, obj);
        }
        /// <summary>
        ///  Serialize
        /// </summary>
        /// <param name = "textWriter">textWriter</param>
        /// <param name = "obj">obj</param>
        /// <param name = "xmlSerializerNamespaces">xmlSerializerNamespaces</param>
        public void Serialize(TextWriter textWriter, T obj, XmlSerializerNamespaces xmlSerializerNamespaces) {
            _innerSerializer.Serialize(textWriter, obj, xmlSerializerNamespaces);
        }
        /// <summary>
        ///  Serialize
        /// </summary>
        /// <param name = "xmlWriter">xmlWriter</param>
        /// <param name = "obj">obj</param>
        public void Serialize(XmlWriter xmlWriter, T obj) {
            _innerSerializer.Serialize(xmlWriter, obj);
        }
        /// <summary>
        ///  Serialize
        /// </summary>
        /// <param name = "xmlWriter">xmlWriter</param>
        /// <param name = "obj">obj</param>
        /// <param name = "xmlSerializerNamespaces">xmlSerializerNamespaces</param>
        public void Serialize(XmlWriter xmlWriter, T obj, XmlSerializerNamespaces xmlSerializerNamespaces) {
            _innerSerializer.Serialize(xmlWriter, obj, xmlSerializerNamespaces);
        }
        /// <summary>
        ///  Serialize
        /// </summary>
        /// <param name = "xmlWriter">xmlWriter</param>
        /// <param name = "obj">obj</param>
        /// <param name = "xmlSerializerNamespaces">xmlSerializerNamespaces</param>
        /// <param name = "encodingStyle">encodingStyle</param>
        public void Serialize(XmlWriter xmlWriter, T obj, XmlSerializerNamespaces xmlSerializerNamespaces,
                        string encodingStyle) {
            _innerSerializer.Serialize(xmlWriter, obj, xmlSerializerNamespaces, encodingStyle);
        }

        /// <summary>
        ///  Serialize
        /// </summary>
        /// <param name = "xmlWriter">xmlWriter</param>
        /// <param name = "obj">obj</param>
        /// <param name = "xmlSerializerNamespaces">xmlSerializerNamespaces</param>
        /// <param name = "encodingStyle">encodingStyle</param>
        /// <param name = "id">id</param>
        public void Serialize(XmlWriter xmlWriter, T obj, XmlSerializerNamespaces xmlSerializerNamespaces,
                        string encodingStyle, string id) {
            _innerSerializer.Serialize(xmlWriter, obj, xmlSerializerNamespaces, encodingStyle, id);
        }

        /// <summary>
        ///  Deserialize
        /// </summary>
        /// <param name = "stream">stream</param>
        /// <returns>T</returns>
        public T Deserialize(Stream stream) {
            // The cast relies on the inner serializer having been built for typeof(T), so the
            // result is always a T or null.
            return (T) _innerSerializer.Deserialize(stream);
        }

        /// <summary>
        ///  Deserialize
        /// </summary>
        /// <param name = "textReader">textReader</param>
        /// <returns>T</returns>
        public T Deserialize(TextReader textReader) {
            return (T) _innerSerializer.Deserialize(textReader);
        }
        /// <summary>
        ///  Deserialize
        /// </summary>
        /// <param name = "xmlReader">xmlReader</param>
        /// <param name = "encodingStyle">encodingStyle</param>
        /// <returns>T</returns>
        public T Deserialize(XmlReader xmlReader, string encodingStyle) {
            // The encodingStyle overloads target SOAP-encoded XML; pass null for ordinary literal
            // XML.
            return (T) _innerSerializer.Deserialize(xmlReader, encodingStyle);
        }
        /// <summary>
        ///  Deserialize
        /// </summary>
        /// <param name = "xmlReader">xmlReader</param>
        /// <param name = "encodingStyle">encodingStyle</param>
        /// <param name = "xmlDeserializationEvents">xmlDeserializationEvents</param>
        /// <returns>T</returns>
        public T Deserialize(XmlReader xmlReader, string encodingStyle, XmlDeserializationEvents xmlDeserializationEvents) {
            return (T) _innerSerializer.Deserialize(xmlReader, encodingStyle, xmlDeserializationEvents);
        }

        /// <summary>
        ///  Deserialize
        /// </summary>
        /// <param name = "xmlReader">xmlReader</param>
        /// <param name = "xmlDeserializationEvents">xmlDeserializationEvents</param>
        /// <returns>T</returns>
        public T Deserialize(XmlReader xmlReader, XmlDeserializationEvents xmlDeserializationEvents) {
            // Unknown nodes, attributes and elements are reported through the supplied events
            // instead of being silently skipped.
            return (T) _innerSerializer.Deserialize(xmlReader, xmlDeserializationEvents);
        }
    }
}
