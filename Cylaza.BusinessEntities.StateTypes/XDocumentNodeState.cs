/*
 * Wraps one LINQ to XML element as a graph node state. It gives typed reads and writes of
 * attributes and element values, lets callers edit children selected by element name, and reads or
 * writes the element as XML. The factory and the string constructor turn text into an element, and
 * each child accessor returns a new state around the same XElement, so edits made through a child
 * state change the parent's tree. Dirty tracking hooks the element's Changed event, which LINQ to
 * XML also raises for changes inside descendants. Typed values are converted with the invariant
 * culture both ways.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using Cylaza.BusinessEntities.Base;
namespace Cylaza.BusinessEntities.StateTypes
{
/// <summary>
/// Builds states from XML text through the string constructor, so a bare name also works here.
/// </summary>
public class XDocumentNodeStateFactory : IGraphNodeStateFactory
{
	public IGraphNodeState CreateInstance(string xml)
	{
		return new XDocumentNodeState(xml);
	}
}
public class XDocumentNodeState : IGraphNodeState
{
	/// <summary>
	/// The wrapped element; several states can share one element or one tree, and none owns it
	/// alone.
	/// </summary>
	private XElement _currentNode;
	/// <summary>
	/// Backing flag for TrackDirty; ReadXml reads it to restore tracking after rebinding.
	/// </summary>
	private bool _trackDirty;
	public XDocumentNodeState(string data)
	{
		if (data == null)
		{
			throw new ArgumentNullException("data");
		}
		if (data.Length == 0)
		{
			throw new ArgumentException("Parameter 'data' should not be empty.", "data");
		}
		// A bare name such as Order becomes <Order/>, so a state can start as one empty element.
		if (!data.StartsWith("<"))
		{
			data = string.Format("<{0}/>", data);
		}
		XDocument xDocument = XDocument.Parse(data);
		_currentNode = xDocument.Root;
	}
	public XDocumentNodeState(XDocument data)
	{
		if (data == null)
		{
			throw new ArgumentNullException("data");
		}
		// A document without a root leaves _currentNode null, which IsReadOnly reports as true.
		_currentNode = data.Root;
	}
	public XDocumentNodeState(XElement data)
	{
		if (data == null)
		{
			throw new ArgumentNullException("data");
		}
		_currentNode = data;
	}
	public bool IsReadOnly => _currentNode == null;
	public bool IsRoot => _currentNode == _currentNode.Document.Root;
	public string OuterXml => _currentNode.ToString(SaveOptions.DisableFormatting);
	/// <summary>
	/// Set to true by CurrentNodeChanged and never reset here, so callers clear it after saving.
	/// </summary>
	public bool IsDirty { get; set; }
	public bool TrackDirty
	{
		get
		{
			return _trackDirty;
		}
		set
		{
			_trackDirty = value;
			// Changed fires on this element for any change in its subtree, so edits through child
			// states also mark this state dirty.
			if (_trackDirty)
			{
				_currentNode.Changed += CurrentNodeChanged;
			}
			else
			{
				_currentNode.Changed -= CurrentNodeChanged;
			}
		}
	}
	public bool HasElements => _currentNode.HasElements;
	public bool HasAttributes => _currentNode.HasAttributes;
	/// <summary>
	/// The index counts only children with the given name. With children
	/// &lt;A/&gt;&lt;B/&gt;&lt;A/&gt;, this[1, "A"] returns the third child, the second A.
	/// </summary>
	public IGraphNodeState this[int index, string childElementName]
	{
		get
		{
			if (string.IsNullOrEmpty(childElementName))
			{
				throw new ArgumentNullException("childElementName");
			}
			if (index < 0 || index >= CountChildren(childElementName))
			{
				throw new IndexOutOfRangeException(string.Format(CultureInfo.InvariantCulture, "The current value '{0}' of the parameter 'index' should be between 0 and {1}.", index, CountChildren(childElementName) - 1));
			}
			// The returned state wraps the live child, not a copy.
			XElement data = (from e in _currentNode.Elements(childElementName)
			select e).ElementAt(index);
			return new XDocumentNodeState(data);
		}
		set
		{
			if (string.IsNullOrEmpty(childElementName))
			{
				throw new ArgumentNullException("childElementName");
			}
			if (index < 0 || index >= CountChildren(childElementName))
			{
				throw new IndexOutOfRangeException(string.Format(CultureInfo.InvariantCulture, "The current value '{0}' of the parameter 'index' should be between 0 and {1}.", index, CountChildren(childElementName) - 1));
			}
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			// The child at index is replaced, so the child count stays the same.
			RemoveAt(index, childElementName);
			Insert(index, value, childElementName);
		}
	}
	/// <summary>
	/// Used by IndexOf and Remove, which need this state's element and cannot work with other
	/// implementations.
	/// </summary>
	private static XDocumentNodeState ConvertGraphNode(IGraphNodeState item)
	{
		if (item == null)
		{
			throw new ArgumentNullException("item");
		}
		if (!(item is XDocumentNodeState result))
		{
			throw new ArgumentException($"The given item should be of type 'XDocumentNodeState' but is '{item.GetType().Name}' which is not supported.", "item");
		}
		return result;
	}
	private void CurrentNodeChanged(object sender, XObjectChangeEventArgs e)
	{
		IsDirty = true;
	}
	public bool HasAttribute(string name)
	{
		return _currentNode.Attribute(name) != null;
	}
	public string GetAttribute(string name, bool required)
	{
		if (string.IsNullOrEmpty(name))
		{
			throw new ArgumentNullException("name");
		}
		XAttribute xAttribute = _currentNode.Attribute(name);
		// An empty attribute counts as missing, so required reads reject it and optional reads
		// return an empty string.
		if (xAttribute == null || string.IsNullOrEmpty(xAttribute.Value))
		{
			if (required)
			{
				throw new InvalidOperationException($"The attribute '{name}' does not exist or the value is null or empty which is not allowed on the current context.");
			}
			return string.Empty;
		}
		return xAttribute.Value;
	}
	public T GetAttribute<T>(string name) where T : struct
	{
		string value = GetAttribute(name, required: true);
		// A value that does not parse as T, such as abc for int, throws from Convert.ChangeType.
		// 1.5 parses as a double on any machine culture.
		return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
	}
	public T? GetAttributeNullable<T>(string name) where T : struct
	{
		string attribute = GetAttribute(name, required: false);
		// Missing, empty or whitespace-only values become null instead of a failed conversion.
		if (string.IsNullOrWhiteSpace(attribute))
		{
			return null;
		}
		return (T)Convert.ChangeType(attribute, typeof(T), CultureInfo.InvariantCulture);
	}
	public string GetElementValue(string elementName, bool required)
	{
		if (string.IsNullOrEmpty(elementName))
		{
			throw new ArgumentNullException("elementName");
		}
		// The name . selects this element itself. Value joins all descendant text, so a parent
		// with children returns their text run together.
		XElement xElement = ((!(elementName == ".")) ? _currentNode.Element(elementName) : _currentNode);
		if (xElement == null || string.IsNullOrEmpty(xElement.Value))
		{
			if (required)
			{
				throw new InvalidOperationException($"The element '{elementName}' does not exist or the value is null or empty which is not allowed on the current context.");
			}
			return string.Empty;
		}
		return xElement.Value;
	}
	public T GetElementValue<T>(string elementName) where T : struct
	{
		string value = GetElementValue(elementName, required: true);
		return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
	}
	public T? GetElementValueNullable<T>(string elementName) where T : struct
	{
		string elementValue = GetElementValue(elementName, required: false);
		if (string.IsNullOrWhiteSpace(elementValue))
		{
			return null;
		}
		return (T)Convert.ChangeType(elementValue, typeof(T), CultureInfo.InvariantCulture);
	}
	public void SetAttribute(string name, object value, bool required)
	{
		if (string.IsNullOrEmpty(name))
		{
			throw new ArgumentNullException("name");
		}
		// Only null is rejected here; an empty string is written as an empty attribute. With
		// required false, SetAttributeValue removes the attribute when value is null.
		if (required && value == null)
		{
			throw new InvalidOperationException("The given value is null or empty which is not allowed on the current context.");
		}
		_currentNode.SetAttributeValue(name, value);
	}
	public void SetAttribute<T>(string name, T value) where T : struct
	{
		SetAttribute(name, value, required: true);
	}
	public void SetAttributeNullable<T>(string name, T? value) where T : struct
	{
		if (string.IsNullOrEmpty(name))
		{
			throw new ArgumentNullException("name");
		}
		// A null value writes an empty attribute rather than removing it; GetAttributeNullable
		// reads that back as null.
		_currentNode.SetAttributeValue(name, value.HasValue ? ((object)value.Value) : ((object)string.Empty));
	}
	public void SetElementValue(string elementName, string value, bool required)
	{
		if (string.IsNullOrEmpty(elementName))
		{
			throw new ArgumentNullException("elementName");
		}
		if (required && string.IsNullOrEmpty(value))
		{
			throw new InvalidOperationException("The given value is null or empty which is not allowed on the current context.");
		}
		if (elementName == ".")
		{
			// SetValue replaces all content of this element, including child elements, with the
			// text.
			_currentNode.SetValue(value);
		}
		else
		{
			// Creates or updates the first child with this name; a null value removes that child.
			_currentNode.SetElementValue(elementName, value);
		}
	}
	public void SetElementValue<T>(string elementName, T value) where T : struct
	{
		// Written with the invariant culture, as the getters parse it, so decimals round-trip on
		// cultures using a comma.
		SetElementValue(elementName, Convert.ToString(value, CultureInfo.InvariantCulture), required: true);
	}
	public void SetElementValueNullable<T>(string elementName, T? value) where T : struct
	{
		if (!value.HasValue)
		{
			// The child is kept with empty content, and the nullable getters read it back as null.
			SetElementValue(elementName, string.Empty, required: false);
		}
		else
		{
			SetElementValue(elementName, Convert.ToString(value.Value, CultureInfo.InvariantCulture), required: true);
		}
	}
	public void RemoveAttribute(string name)
	{
		if (string.IsNullOrEmpty(name))
		{
			throw new ArgumentNullException("name");
		}
		XAttribute xAttribute = _currentNode.Attribute(name);
		// A missing attribute is ignored.
		xAttribute?.Remove();
	}
	public void RemoveElement(string elementName)
	{
		if (string.IsNullOrEmpty(elementName))
		{
			throw new ArgumentNullException("elementName");
		}
		XElement xElement = _currentNode.Element(elementName);
		// Only the first child with this name is removed; Clear removes them all.
		xElement?.Remove();
	}
	public XmlSchema GetSchema()
	{
		return null;
	}
	public void WriteXml(XmlWriter writer)
	{
		// Writes the wrapped element, also when it is nested in a larger document.
		_currentNode.WriteTo(writer);
	}
	public void ReadXml(XmlReader reader)
	{
		// Rebinds this state to a new element; the TrackDirty setter moves the Changed handler with
		// it.
		bool trackDirty = _trackDirty;
		TrackDirty = false;
		// The element now belongs to a new document, and states created earlier still point at the
		// old element.
		_currentNode = XDocument.Load(reader).Root;
		TrackDirty = trackDirty;
	}
	public void Add(IGraphNodeState item)
	{
		if (item == null)
		{
			throw new ArgumentNullException("item");
		}
		// Other implementations are copied by parsing their OuterXml.
		XDocumentNodeState xDocumentNodeState = item as XDocumentNodeState;
		if (xDocumentNodeState == null)
		{
			_currentNode.Add(XElement.Parse(item.OuterXml));
		}
		else
		{
			// An element with no parent is moved in as is; LINQ to XML clones one that already has
			// a parent, so the item state then wraps the original and not the added child.
			_currentNode.Add(xDocumentNodeState._currentNode);
		}
	}
	public void Clear(string childElementName)
	{
		if (string.IsNullOrEmpty(childElementName))
		{
			throw new ArgumentNullException("childElementName");
		}
		// Removes every child with this name and leaves other children in place.
		_currentNode.Elements(childElementName).Remove();
	}
	public bool Contains(IGraphNodeState item, string childElementName)
	{
		if (item == null)
		{
			throw new ArgumentNullException("item");
		}
		if (item is XDocumentNodeState xDocumentNodeState)
		{
			// Compares element references, so an equal-looking copy is not found. Other
			// implementations always give false.
			return _currentNode.Elements(childElementName).Contains(xDocumentNodeState._currentNode);
		}
		return false;
	}
	public void CopyTo(IGraphNodeState[] array, int index, string childElementName)
	{
		if (array == null)
		{
			throw new ArgumentNullException("array");
		}
		if (string.IsNullOrEmpty(childElementName))
		{
			throw new ArgumentNullException("childElementName");
		}
		IEnumerator<XElement> enumerator = _currentNode.Elements(childElementName).GetEnumerator();
		// Filling starts at index and stops at the end of the array or of the matches. With array
		// length 5, index 3 and four matches, slots 3 and 4 get the first two, and the rest are
		// skipped.
		for (int i = index; i < array.Length; i++)
		{
			if (!enumerator.MoveNext())
			{
				break;
			}
			array.SetValue(new XDocumentNodeState(enumerator.Current), i);
		}
	}
	public int CountChildren(string childElementName)
	{
		if (string.IsNullOrEmpty(childElementName))
		{
			throw new ArgumentNullException("childElementName");
		}
		return _currentNode.Elements(childElementName).Count();
	}
	public IGraphNodeState GetFirstItem(string childElementName)
	{
		if (string.IsNullOrEmpty(childElementName))
		{
			throw new ArgumentNullException("childElementName");
		}
		// Returns the first child with this name and creates an empty one when none exists, so the
		// result is never null.
		XElement xElement = _currentNode.Element(childElementName);
		if (xElement == null)
		{
			if (_currentNode.Elements(childElementName).Count() > 0)
			{
				_currentNode.LastNode.AddAfterSelf(new XElement(childElementName));
			}
			else
			{
				_currentNode.Add(new XElement(childElementName));
			}
			// The new element was just added last, so the cast picks it up.
			xElement = (XElement)_currentNode.LastNode;
		}
		return new XDocumentNodeState(xElement);
	}
	public IGraphNodeState CreateItem(string elementName, bool append)
	{
		if (string.IsNullOrEmpty(elementName))
		{
			throw new ArgumentNullException("elementName");
		}
		XElement xElement;
		// The query is lazy and runs again after each insert below. After an append, Last() yields
		// the new element, and after a prepend, First() does.
		IEnumerable<XElement> enumerable = _currentNode.Elements(elementName);
		if (enumerable.Count() == 0)
		{
			// The first child of a name goes after all existing content.
			_currentNode.Add(new XElement(elementName));
			xElement = _currentNode.Element(elementName);
		}
		else if (append)
		{
			enumerable.Last().AddAfterSelf(new XElement(elementName));
			xElement = enumerable.Last();
		}
		else
		{
			enumerable.First().AddBeforeSelf(new XElement(elementName));
			xElement = enumerable.First();
		}
		return new XDocumentNodeState(xElement);
	}
	/// <summary>
	/// As an iterator method, the argument check runs only when enumeration starts, not when
	/// GetChildren is called.
	/// </summary>
	public IEnumerable<IGraphNodeState> GetChildren(string childElementName)
	{
		if (string.IsNullOrEmpty(childElementName))
		{
			throw new ArgumentNullException("childElementName");
		}
		IEnumerable<XElement> childElements = _currentNode.Elements(childElementName);
		using IEnumerator<XElement> enumerator = childElements.GetEnumerator();
		while (enumerator.MoveNext())
		{
			XElement current = enumerator.Current;
			yield return new XDocumentNodeState(current);
		}
	}
	public int IndexOf(IGraphNodeState item, string childElementName)
	{
		if (item == null)
		{
			throw new ArgumentNullException("item");
		}
		if (string.IsNullOrEmpty(childElementName))
		{
			throw new ArgumentNullException("childElementName");
		}
		XDocumentNodeState xDocumentNodeState = ConvertGraphNode(item);
		// Gives -1 when the item is not a child with that name. Like Contains, it compares element
		// references.
		return _currentNode.Elements(childElementName).ToList().IndexOf(xDocumentNodeState._currentNode);
	}
	public void Insert(int index, IGraphNodeState item, string childElementName)
	{
		if (item == null)
		{
			throw new ArgumentNullException("item");
		}
		if (string.IsNullOrEmpty(childElementName))
		{
			throw new ArgumentNullException("childElementName");
		}
		XDocumentNodeState xDocumentNodeState = item as XDocumentNodeState;
		XElement xElement = null;
		// Other implementations are reparsed from OuterXml, so a copy is inserted.
		xElement = ((xDocumentNodeState == null) ? XElement.Parse(item.OuterXml) : xDocumentNodeState._currentNode);
		int count = _currentNode.Elements(childElementName).Count();
		// With no match, the index is ignored and the element goes after all existing content.
		if (count == 0)
		{
			_currentNode.Add(xElement);
		}
		else if (index >= count)
		{
			// An index at the end appends after the last match.
			_currentNode.Elements(childElementName).Last().AddAfterSelf(xElement);
		}
		else
		{
			// The item goes before the match at index, so it takes that index.
			_currentNode.Elements(childElementName).ElementAt(index).AddBeforeSelf(xElement);
		}
	}
	public bool Remove(IGraphNodeState item)
	{
		if (item == null)
		{
			throw new ArgumentNullException("item");
		}
		XDocumentNodeState xDocumentNodeState = ConvertGraphNode(item);
		// Only a child of this node is removed; any other item gives false.
		if (xDocumentNodeState._currentNode.Parent != _currentNode)
		{
			return false;
		}
		xDocumentNodeState._currentNode.Remove();
		return true;
	}
	public void RemoveAt(int index, string childElementName)
	{
		if (string.IsNullOrEmpty(childElementName))
		{
			throw new ArgumentNullException("childElementName");
		}
		// ElementAt throws ArgumentOutOfRangeException when index is not below the number of
		// matches.
		_currentNode.Elements(childElementName).ElementAt(index).Remove();
	}
	public void RemoveSelf()
	{
		// Detaches the element from its parent; this state still wraps it. LINQ to XML throws if
		// the element has no parent.
		_currentNode.Remove();
	}
	public void ReplaceSelf(IGraphNodeState item)
	{
		if (item == null)
		{
			throw new ArgumentNullException("item");
		}
		if (item is XDocumentNodeState xDocumentNodeState)
		{
			// Replaces this element with the given state's element.
			_currentNode.ReplaceWith(xDocumentNodeState._currentNode);
			return;
		}
		string message = $"The current item could not be replaced with the given item because this is of type '{item.GetType().Name}' and should be ''.";
		throw new InvalidOperationException(message);
	}
	public void Replace(IGraphNodeState item, string childElementName)
	{
		if (item == null)
		{
			throw new ArgumentNullException("item");
		}
		if (string.IsNullOrEmpty(childElementName))
		{
			throw new ArgumentNullException("childElementName");
		}
		if (item is XDocumentNodeState xDocumentNodeState)
		{
			// Uses the item's own element, not the root of its whole document.
			XElement itemElement = xDocumentNodeState._currentNode;
			// Only the first child with this name is replaced.
			XElement xElement = _currentNode.Element(childElementName);
			if (xElement != null)
			{
				xElement.ReplaceWith(itemElement);
			}
			else
			{
				// When no child of that name exists, the item's element is added under this node.
				_currentNode.Add(itemElement);
			}
			return;
		}
		string message = $"The current item could not be replaced with the given item because this is of type '{item.GetType().Name}' and should be ''.";
		throw new InvalidOperationException(message);
	}
}
}
