using MPT2HartCmd2;

namespace MPT3Configurator.Services
{
    public class HartCommandArgs 
    {
        public HartCommandArgs()
        {
        }

        /// <summary>
        /// Base for command arguments; Diff returns false unless a subclass overrides it to compare
        /// against a device.
        /// </summary>
        public virtual bool Diff(MPT2Device dev)
        {
            return false;
        }
    }
}
