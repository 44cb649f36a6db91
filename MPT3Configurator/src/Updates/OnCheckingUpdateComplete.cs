using System.Windows.Forms;

namespace MPT3Configurator.Updates
{
    /// <summary>
    /// Callback, represents an event, that checking updates has finished.
    /// </summary>
    /// <param name="args">Results of work, represented as <see cref="UpdateCompletedArgs"/>.</param>
    public delegate void OnCheckingUpdateComplete(UpdateCompletedArgs args);
}
