/*
 * Defines an attribute, allowed only on methods such as property accessors, that stores an item
 * name and an AccessorType, both fixed at construction and exposed read-only.
 */
using System;

namespace Garvavan.Evvero.EBConnect.Business.Net.Message
{
    [AttributeUsage(AttributeTargets.Method)]
    class MessageAliasAttribute : Attribute
    {
        private string name;
        private Common.AccessorType accessorType;

        public MessageAliasAttribute(string name, Common.AccessorType accessorType)
        {
            this.name = name;
            this.accessorType = accessorType;
        }

        public String Name { get { return name; } }
        public Common.AccessorType AccessorType { get { return accessorType; } }
    }
}
