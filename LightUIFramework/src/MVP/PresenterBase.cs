/*
 * Base class for presenters that plugs a view into the command and service framework when
 * constructed. The view first attaches its invokers. Then command handlers, exception handlers and
 * service properties are registered for both the presenter and the view.
 */
using System;
using LightUIFramework.Commands;
using LightUIFramework.Services;

namespace LightUIFramework.MVP
{
    public abstract class PresenterBase<T> where T: IView
    {
        protected T view;

        public PresenterBase(T view)
        {
           this.view = view;
           view.Initialize += OnInitialize;
           
           view.AddCommandInvokers();

           CommandsManager.RegisterHandlers(this);
           CommandsManager.RegisterHandlers(view);

           CommandsManager.RegisterExceptionHandlers(this);
           CommandsManager.RegisterExceptionHandlers(view);

           ServicesManager.InjectService(this);
           ServicesManager.InjectService(view);
        }

        protected virtual void OnInitialize(object sender, EventArgs e)
        {
            
        }
    }
}
