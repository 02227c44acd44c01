/*
 * Exposes the child elements of one graph node state as an IList of entity wrappers. Items are not
 * stored here: each read asks NodeState for the children matching the child element name and wraps
 * each child state in a new TItem through CreateInstance, so two reads of the same index give two
 * objects over the same state. Writes such as Add, Insert, RemoveAt and the indexer setter pass an
 * item's NodeState down to this collection's own state. Validate runs every item into the shared
 * rule collections before the collection's own validation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cylaza.BusinessEntities.Validation;
using System.Runtime.Serialization;


namespace Cylaza.BusinessEntities.Base
{
    [CollectionDataContract]
    public abstract class EntityBaseCollection<TItem> : GraphNode, IList<TItem>
        where TItem : EntityBase, new()
    {
        #region private members

        private const string ChildElementKey = "ChildElement";
        /// <summary>
        /// Passed with every child lookup, count, insert and clear; constructors that take no name
        /// leave this default in place.
        /// </summary>
        private string _childElementName = "*";
        #endregion



        #region ctors

        protected EntityBaseCollection()
        {

        }


        protected EntityBaseCollection(IGraphNodeState data)
            : base(data)
        {
        }


        protected EntityBaseCollection(IGraphNodeState data, string childElementName)
            : base(data)
        {
            if (String.IsNullOrEmpty(childElementName))
            {
                throw new ArgumentNullException("childElementName");
                
            }

            _childElementName = childElementName;
        }


        protected EntityBaseCollection(string data, string childElementName)
            : base(data)
        {
            if (String.IsNullOrEmpty(childElementName))
            {
                throw new ArgumentNullException("childElementName");

            }

            _childElementName = childElementName;
        }


        /// <summary>
        /// Unlike the other named constructors, this one stores childElementName without checking
        /// it, so a null or empty name can only get in through here and is then caught by
        /// CreateItem.
        /// </summary>
        protected EntityBaseCollection(IGraphNodeState parentNode, string childElementName, string elementName)
            : base(parentNode, elementName)
        {
            _childElementName = childElementName;
        }

        #endregion



        /// <summary>
        /// The setter rejects null or empty names; changing the name redirects every later lookup,
        /// Count and enumeration to other children without touching the existing ones.
        /// </summary>
        protected string ChildElementName
        {
            get { return _childElementName; }

            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    throw new ArgumentNullException("value");
                }

                _childElementName = value;
            }
        }


        #region indexers
        /// <summary>
        /// The setter replaces the item at the index, so the count stays the same.
        /// </summary>
        public TItem this[int index]
        {
            get
            {
                // Each read builds a fresh wrapper, so this[0] and this[0] are different TItem
                // objects over the same child state.
                IGraphNodeState graphNodeState = this.NodeState[index, this._childElementName];
                TItem item = this.CreateInstance(graphNodeState);

                return item;
            }

            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // The slot then holds the value's state, not the TItem wrapper; the count stays
                // the same.
                this.NodeState[index, this._childElementName] = value.NodeState;
            }
        }
          
        #endregion


        #region IList<TItem> Members

        public int Count
        {
            get
            {
                // Counted live from the state on every access; CopyTo and Insert read it
                // repeatedly.
                return this.NodeState.CountChildren(this._childElementName);
            }
        }

        #endregion


        #region ICollection<TItem> Members

        public bool IsFixedSize
        {
            get { return false; }
        }


        /// <summary>
        /// Reports true and offers NodeState as the lock object, but no member here takes a lock,
        /// so callers that share the collection across threads must lock on SyncRoot themselves.
        /// </summary>
        public bool IsSynchronized
        {
            get { return true; }
        }


        public object SyncRoot
        {
            get { return this.NodeState; }
        }

        #endregion


        /// <summary>
        /// Items validate first into the same collections; base.Validate then raises the Validating
        /// event for the collection itself.
        /// </summary>
        public override void Validate(RuleMessageCollection brokenRules, RuleMessageCollection passedRules)
        {
            foreach (TItem item in this)
            {
                item.Validate(brokenRules, passedRules);
            }

            base.Validate(brokenRules, passedRules);
        }


        /// <summary>
        /// Appends the new child at the end.
        /// </summary>
        public virtual TItem CreateItem()
        {
            return this.CreateItem(true);
        }


        /// <summary>
        /// Asks the state to create a new child element under the child name, appended when append
        /// is true, and returns it wrapped.
        /// </summary>
        public virtual TItem CreateItem(bool append)
        {
            if (String.IsNullOrEmpty(this._childElementName))
            {
                throw new InvalidOperationException("The operation could not be completeted because the childElementName is not set. " +
                                                    "Call an appropriated constructor or set it with the ChildElementName property.");
            }

            IGraphNodeState itemData = this.NodeState.CreateItem(this._childElementName, append);
            return this.CreateInstance(itemData);
        }

        /// <summary>
        /// new TItem() runs its parameterless constructor first; whatever state it ends with is
        /// then replaced by nodeState, so the wrapper reads and writes the given child state.
        /// </summary>
        public virtual TItem CreateInstance(IGraphNodeState nodeState)
        {
            if (nodeState == null)
            {
                throw new ArgumentNullException("nodeState");
            }

            TItem instance = new TItem();
            instance.NodeState = nodeState;

            return instance;
        }


        #region
        /// <summary>
        /// Passes only the item's state, without the child name; the result is whatever the state
        /// reports.
        /// </summary>
        public bool Remove(TItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            return this.NodeState.Remove(item.NodeState);
        }


        public void RemoveAt(int index)
        {
            // The index counts only children under the child name.
            this.NodeState.RemoveAt(index, this._childElementName);
        }

        #endregion


        /// <summary>
        /// Hands the item's existing state to the node state; no child name is passed, unlike
        /// Insert and RemoveAt.
        /// </summary>
        public void Add(TItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            this.NodeState.Add(item.NodeState);
        }


        /// <summary>
        /// Every item is copied, the first into the array slot at index.
        /// </summary>
        public void CopyTo(TItem[] array, int index)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            for (int i = 0; i < this.Count; i++)
            {
                array.SetValue(this[i], index + i);
            }
        }


        public void Clear()
        {
            // Removes only the children under the child name.
            this.NodeState.Clear(_childElementName);
        }


        public bool Contains(TItem item)
        {
            // Looks the item up by its NodeState among the children of the child name; item is
            // dereferenced without a null check.
            return this.NodeState.Contains(item.NodeState, this._childElementName);
        }


        public int IndexOf(TItem item)
        {
            return this.NodeState.IndexOf(item.NodeState, this._childElementName);
        }


        public void Insert(int index, TItem item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // index may equal Count, which places the item last; e.g. with 3 items, 0 to 3 are
            // accepted and 4 throws.
            if (index < 0 || index > this.Count)
            {
                throw new IndexOutOfRangeException(String.Format("The specified index '{0}' is not in the valid range from '0' to '{1}'",
                                                                 index,
                                                                 this.Count));
            }

            this.NodeState.Insert(index, item.NodeState, this._childElementName);
        }


        #region IEnumerable<TItem> Member
        IEnumerator<TItem> IEnumerable<TItem>.GetEnumerator()
        {
            // Runs lazily: children are fetched when enumeration starts, and each yielded item is
            // a new wrapper over its child state.
            foreach (IGraphNodeState graphNodeState in this.NodeState.GetChildren(this._childElementName))
            {
                TItem instance = CreateInstance(graphNodeState);
                yield return instance;
            }
        }


        IEnumerator IEnumerable.GetEnumerator()
        {
            // Same walk as the generic enumerator, used by non-generic foreach.
            foreach (IGraphNodeState graphNodeState in this.NodeState.GetChildren(this._childElementName))
            {
                TItem instance = this.CreateInstance(graphNodeState);
                yield return instance;
            }
        }

        #endregion
    }
}
