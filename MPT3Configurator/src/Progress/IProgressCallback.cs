using System;

namespace MPT3Configurator.Progress
{
    /// <summary>
    /// Represents an embeded progress indicator user contol.
    /// </summary>
    public interface IProgressCallback
    {
        /// <summary>
        /// Initializes progress bar.
        /// </summary>
        /// <param name="minimum">Minimum value.</param>
        /// <param name="maximum">Maximum value.</param>
        void Begin(int minimum, int maximum);

        /// <summary>
        /// Initializes progress bar.
        /// </summary>
        void Begin();

        /// <summary>
        /// Sets diaposone of progress bar.
        /// </summary>
        /// <param name="minimum">Min.</param>
        /// <param name="maximum">Max.</param>
        void SetRange(int minimum, int maximum);

        /// <summary>
        /// Sets progress bar text.
        /// </summary>
        /// <param name="text">Text.</param>
        void SetText(string text);
        
        /// <summary>
        /// Sets progress bar to predefined value.
        /// </summary>
        /// <param name="val">Value.</param>
        void StepTo(int val);
        
        /// <summary>
        /// Increments progress bar by predefined value.
        /// </summary>
        /// <param name="val">Value.</param>
        void Increment(int val);
        
        /// <summary>
        /// Is work aborting.
        /// </summary>
        bool IsAborting { get; }

        /// <summary>
        /// Ends working.
        /// </summary>
        void End();
    }
}
