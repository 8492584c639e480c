/*
 * Creates objects of a given type through one shared instance, calling the type's public
 * parameterless constructor through Activator.
 */
using System;

namespace JA.Framework.Factory
{
    public class ObjectFactory
    {
        private static readonly ObjectFactory _instance = new ObjectFactory();

        public static ObjectFactory Instance { get { return _instance; } }

        public object NewInstance(Type type)
        {
            return Activator.CreateInstance(type);
        }
    }
}
