/*
 * Declares the contract for one node of an XML-backed object graph. A node reads and writes
 * attributes and element values by name or XPath, either as raw strings or as typed value types.
 * It also has dirty tracking, XML read and write members with the same signatures as
 * IXmlSerializable, and list operations on child nodes. The child operations take a child element
 * name, so one node can expose several separate child lists. IGraphNodeStateAccessor lets an
 * object carry a node, and IGraphNodeStateFactory builds one from an XML string.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;

namespace Cylaza.BusinessEntities.Base
{
    public static class GlobalConstants
    {
        /// <summary>
        /// Fixed key strings; DirtyKey and TrackDirtyKey hold the same text as the IsDirty and
        /// TrackDirty property names declared below.
        /// </summary>
        public const string DataKey = "Data";
        public const string DirtyKey = "IsDirty";
        public const string TrackDirtyKey = "TrackDirty";
        public const string SchemaKey = "Schema";
    }

    public interface IGraphNodeState
    {
        bool IsReadOnly { get; }
        bool IsRoot { get; }

        string OuterXml { get; }

        bool HasAttributes { get; }
        bool HasElements { get; }

        bool IsDirty { get; set; }
        bool TrackDirty { get; set; }

        bool HasAttribute(string name);

        string GetAttribute(string name, bool required);

        /// <summary>
        /// The struct constraint limits typed access to value types. The Nullable variants return
        /// or accept T?, so an absent value can be expressed as null.
        /// </summary>
        T GetAttribute<T>(string name) where T : struct;

        T? GetAttributeNullable<T>(string name) where T : struct;

        string GetElementValue(string xpath, bool required);

        T GetElementValue<T>(string xpath) where T : struct;

        T? GetElementValueNullable<T>(string xpath) where T : struct;

        void SetAttribute(string name, object value, bool required);

        void SetAttribute<T>(string name, T value) where T : struct;

        void SetAttributeNullable<T>(string name, T? value) where T : struct;

        void SetElementValue(string xpath, string value, bool required);

        void SetElementValue<T>(string xpath, T value) where T : struct;

        void SetElementValueNullable<T>(string xpath, T? value) where T : struct;

        void RemoveAttribute(string name);

        void RemoveElement(string name);

        XmlSchema GetSchema();

        void WriteXml(XmlWriter writer);

        void ReadXml(XmlReader reader);

        void Add(IGraphNodeState childNode);

        void Clear(string childElementName);

        bool Contains(IGraphNodeState item, string childElementName);

        void CopyTo(IGraphNodeState[] array, int index, string childElementName);

        int CountChildren(string childElementName);

        IGraphNodeState GetFirstItem(string childElementName);

        IGraphNodeState CreateItem(string childElementName, bool append);

        IEnumerable<IGraphNodeState> GetChildren(string childElementName);

        int IndexOf(IGraphNodeState item, string childElementName);

        void Insert(int index, IGraphNodeState item, string childElementName);

        bool Remove(IGraphNodeState item);

        void RemoveSelf();

        void RemoveAt(int index, string childElementName);

        void ReplaceSelf(IGraphNodeState item);

        void Replace(IGraphNodeState item, string childElementName);

        /// <summary>
        /// The indexer needs both a position and a child element name, matching the child list
        /// methods above.
        /// </summary>
        IGraphNodeState this[int index, string childElementName] { get; set; }
    }

    public interface IGraphNodeStateAccessor
    {
        IGraphNodeState NodeState { get; set; }
    }

    public interface IGraphNodeStateFactory
    {
        IGraphNodeState CreateInstance(string xml);
    }
}
