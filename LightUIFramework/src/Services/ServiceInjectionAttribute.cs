/*
 * Marks a public property to receive the instance registered in ServicesManager under ServiceType
 * when InjectService runs on its owner.
 */
using System;

namespace LightUIFramework.Services
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ServiceInjectionAttribute : Attribute
    {
        Type serviceType;
        public ServiceInjectionAttribute(Type serviceType)
        {
            this.serviceType = serviceType;
        }

        public Type ServiceType 
        {
            get { return serviceType; }
        }
    }
}
