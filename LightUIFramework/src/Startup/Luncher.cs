/*
 * Startup helper. Subclasses override the two registration hooks, which run inside the
 * constructor. Run then creates form type T through its parameterless constructor and starts the
 * message loop on it.
 */
using System;
using System.Windows.Forms;

namespace LightUIFramework.Startup
{
    public class Luncher<T> where T:Form
    {
        private Form startupForm;
        public Luncher() 
        {
            RegisterServices();
            RegisterCommands();
        }


        protected virtual void RegisterServices() 
        {

        }

        protected virtual void RegisterCommands()
        { 

        }

        public void Run() 
        {
            T t= Activator.CreateInstance(typeof(T)) as T;

            Application.Run(t);
        }
    }
}
