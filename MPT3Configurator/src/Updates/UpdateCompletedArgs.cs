/*
 * Event data for a finished update check. It holds either the Updater that completed or the
 * exception that stopped it, and each constructor sets only one of the two.
 */
namespace MPT3Configurator.Updates {
    using System;

    public class UpdateCompletedArgs : EventArgs {
        private Updater updater;
        private Exception error;

        public UpdateCompletedArgs(Updater updater) {
            this.updater = updater;
        }

        public UpdateCompletedArgs(Exception e) {
            error = e;
        }

        public Updater Updater {
            get {
                return updater;
            }
        }

        public Exception Error {
            get {
                return error;
            }
        }

        /// <summary>
        /// When the args carry an error, updater is null, so IsUpdated is false and History is
        /// empty.
        /// </summary>
        public bool IsUpdated {
            get {
                return updater != null && updater.IsUpdated;
            }
        }

        public string History {
            get {
                if (updater != null) {
                    return updater.History;
                }
                return string.Empty;
            }
        }
    }

}
