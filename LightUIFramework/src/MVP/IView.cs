/*
 * What a presenter needs from its view: an Initialize event and a hook for wiring command
 * invokers.
 */
using System;

namespace LightUIFramework.MVP
{
    public interface IView
    {
        event EventHandler Initialize;
        void AddCommandInvokers();
    }
}
