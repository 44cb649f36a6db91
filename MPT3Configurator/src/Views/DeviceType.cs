/*
 * Names the device families, with Unknown first so it is the default value.
 */
using LightUIFramework.MVP;

namespace MPT3Configurator.Views
{
    public enum DeviceType
    {
        Unknown,
        MPT2,
        MPT3
    }
}
