/*
 * Attaches a display name string to a field.
 */
using System;

namespace RoguePVP {
    /// <summary>
    /// 表示名
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class NameAttribute : Attribute {
        public string Name { get; private set; }

        public NameAttribute(string name) {
            Name = name;
        }
    }
}
