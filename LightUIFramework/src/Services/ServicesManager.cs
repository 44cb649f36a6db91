/*
 * Keeps one instance per service interface, created at registration through the implementation's
 * parameterless constructor. InjectService sets that instance into the attributed public
 * properties of the objects passed to it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace LightUIFramework.Services
{
    public static class ServicesManager
    {
        private static Dictionary<Type, object> services = new Dictionary<Type, object>();
        public static void RegisterService(Type serviceInterface, Type serviceImplementation)
        {
            // The check matches the interface by its simple name, case-sensitive, among the
            // interfaces the implementation has.
            if (serviceImplementation.GetInterface(serviceInterface.Name, false) != null)
            {
                object instance = Activator.CreateInstance(serviceImplementation);
                // Registering the same interface twice throws from Add.
                services.Add(serviceInterface, instance);
            }
            else 
            {
                throw new ArgumentException("Object does not implement declared interface");
            }
        }

        internal static void InjectService(object obj)
        {
            Type type = obj.GetType();
            
            PropertyInfo[] properties = type.GetProperties();
            ServiceInjectionAttribute[] attribs;
            object s;
            foreach (PropertyInfo p in properties) 
            {
                attribs = p.GetCustomAttributes(typeof(ServiceInjectionAttribute), true) as ServiceInjectionAttribute[];
                
                if (attribs != null && attribs.Length == 1) 
                {
                    // A service type that was never registered throws KeyNotFoundException here,
                    // and the property must have a setter.
                    s = services[attribs[0].ServiceType];
                    p.SetValue(obj, s, null);
                }
            }
        }

    }
}
