/*
 * Base for single entities; it adds no state to GraphNode, and each constructor hands its
 * arguments unchanged to the GraphNode constructor of the same shape.
 */
using System.Runtime.Serialization;
using Cylaza.BusinessEntities.Validation;


namespace Cylaza.BusinessEntities.Base
{
    [DataContract]
    public abstract class EntityBase : GraphNode
    {
        protected EntityBase()
        {
        }


        protected EntityBase(string data)
            : base(data)
        {
        }


        protected EntityBase(IGraphNodeState nodeState)
            : base(nodeState)
        {
        }


        protected EntityBase(IGraphNodeState parentNode, string elementName)
            : base(parentNode, elementName)
        {
        }
    }
}
