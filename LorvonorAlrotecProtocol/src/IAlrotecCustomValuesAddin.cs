/*
 * Hooks for an add-in to an AlrotecDevice: it is set up with the device, adjusts the static read
 * in stages and the repeating read, and takes in the static and dynamic answers, reporting whether
 * dynamic data changed.
 */
using LORVINOR.FT.Communication.Alrotec;

namespace LorvonorAlrotecProtocol
{
    public interface IAlrotecCustomValuesAddin
    {
        void Initialize(AlrotecDevice device);

        void ConfigureReadStaticTask(int stage, AlrotecDevice.CommTaskReadOptimizedStatic readStaticTask);

        void ConfigureReadDynamicTask(AlrotecDevice.CommTaskReadOptimizedDynamic readDynamicTask);

        void ProcessStaticVariables(AlrotecVariableList deviceData);

        void ProcessDynamicVariables(AlrotecVariableList deviceData, out bool dataChanged);
    }
}
