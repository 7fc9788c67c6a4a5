using System.Runtime.InteropServices;

namespace Pelnolia.ZaldaVan.VPObjects.VPComponents
{
    /// <summary>
    /// Holds the cpu specific parameters.
    /// </summary>
    [ComVisible(false)]
    public interface IVPCpuTechnicalParameters
    {
        /// <summary>
        /// Gets the size of the integrated MMC memory card in byte.
        /// </summary>
        uint IntegratedLoadingMemory { get; }

        /// <summary>
        /// Gets the size of the maximum memory card in byte.
        /// </summary>
        uint MaxLoadingMemory { get; }

        /// <summary>
        /// Gets the size of the integrated Ram in byte.
        /// </summary>
        uint IntegratedRam { get; }

        /// <summary>
        /// Gets the maximal size of the Ram in byte.
        /// </summary>
        uint MaxRam { get; }

        /// <summary>
        /// Gets the size of the memory of the expandes card system in byte.
        /// </summary>
        uint MemoryExpansionMmc { get; }

        /// <summary>
        /// Gets the number of s7 counters available.
        /// </summary>
        uint NumberS7Counter { get; }

        /// <summary>
        /// Gets the number of s7 timers available.
        /// </summary>
        uint NumberS7Timer { get; }

        /// <summary>
        /// Gets the number of s7 marker available.
        /// </summary>
        uint NumberMerker { get; }

        /// <summary>
        /// Gets the number of data blocks available.
        /// </summary>
        uint NumberDatablocks { get; }

        /// <summary>
        /// Gets the number of parameter blocks available.
        /// </summary>
        uint NumberParameterblocks { get; }

        /// <summary>
        /// Gets the maximum size of the data block in byte.
        /// </summary>
        uint MaxSizeOfDatablocks { get; }

        /// <summary>
        /// Gets the maximum size of the local data stack in byte.
        /// </summary>
        uint MaxLocalDataOfStack { get; }

        /// <summary>
        /// Gets the number of organisation block available.
        /// </summary>
        uint NumberOBs { get; }

        /// <summary>
        /// Gets the number of function block available.
        /// </summary>
        uint NumberFBs { get; }

        /// <summary>
        /// Gets the number of function available.
        /// </summary>
        uint NumberFCs { get; }

        /// <summary>
        /// Gets the size of the input address area in byte.
        /// </summary>
        uint InputAddressArea { get; }

        /// <summary>
        /// Gets the size of the output address area in byte.
        /// </summary>
        uint OutputAddressArea { get; }

        /// <summary>
        /// Gets the maximum size of the process image input in byte.
        /// </summary>
        uint MaxInputProcessImage { get; }

        /// <summary>
        /// Gets the maximum size of the process image output in byte.
        /// </summary>
        uint MaxOutputProcessImage { get; }

        /// <summary>
        /// Gets the maximum size of the digital inputs in byte.
        /// </summary>
        uint MaxDigitalInputs { get; }

        /// <summary>
        /// Gets the maximum size of the digital outputs in byte.
        /// </summary>
        uint MaxDigitalOutputs { get; }

        /// <summary>
        /// Gets the maximum size of the digital inputs central in byte.
        /// </summary>
        uint MaxDigitalInputsCentral { get; }

        /// <summary>
        /// Gets the maximum size of the digital outputs central in byte.
        /// </summary>
        uint MaxDigitalOutputsCentral { get; }

        /// <summary>
        /// Gets the maximum size of the analog inputs in byte.
        /// </summary>
        uint MaxAnalogInputs { get; }

        /// <summary>
        /// Gets the maximum size of the analog outputs in byte.
        /// </summary>
        uint MaxAnalogOutputs { get; }

        /// <summary>
        /// Gets the maximum size of the analog inputs central in byte.
        /// </summary>
        uint MaxAnalogInputsCentral { get; }

        /// <summary>
        /// Gets the maximum size of the analog outputs central in byte.
        /// </summary>
        uint MaxAnalogOutputsCentral { get; }

        /// <summary>
        /// Gets the maximum size of the supported profinet devices.
        /// </summary>
        uint MaxPnIoDevices { get; }

        /// <summary>
        /// Gets the default language syntax of the cpu.
        /// </summary>
        byte DefaultSyntaxLanguage { get; }

        /// <summary>
        /// Gets a value indicating whether it supports the language awl.
        /// </summary>
        bool IsAWLSyntaxAvailable { get; }

        /// <summary>
        /// Gets a value indicating whether it supports the language fup.
        /// </summary>
        bool IsFUPSyntaxAvailable { get; }

        /// <summary>
        /// Gets a value indicating whether it supports the language kop.
        /// </summary>
        bool IsKOPSyntaxAvailable { get; }

        /// <summary>
        /// Gets a value indicating whether it supports the language scl.
        /// </summary>
        bool IsSCLSyntaxAvailable { get; }
    }
}
