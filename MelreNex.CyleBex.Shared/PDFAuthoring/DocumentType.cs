/*
 * Closed enumeration of two document kinds: Document with value 0 and HeaderFooter with value 1.
 * Each is an instance of its own private nested subclass.
 */
using System;
using JetBrains.Annotations;
using MelreNex.CyleBex.Shared.Enumeration;

namespace MelreNex.CyleBex.Shared.PDFAuthoring
{
    public abstract class DocumentType : Enumeration.Enumeration
    {
        /// <summary>
        /// This constructor has no access modifier, so it is private, and only the nested classes
        /// can derive from DocumentType. This keeps the set at these two values.
        /// </summary>
        DocumentType(int value, [NotNull] string displayName)
            : base(value, displayName)
        {
        }

        public static readonly DocumentType Document = new IsDocument(0, "Document");
        public static readonly DocumentType HeaderFooter = new IsHeaderFooter(1, "Header//Footer");

        [Serializable]
        class IsDocument : DocumentType
        {
            internal IsDocument(int value, string displayName)
                : base(value, displayName)
            {
            }
        }

        [Serializable]
        class IsHeaderFooter : DocumentType
        {
            internal IsHeaderFooter(int value, string displayName)
                : base(value, displayName)
            {
            }
        }
    }
}
