/*
 * Firmware image kinds; PreProcessor, FPGA and PDU take implicit values 5, 6 and 7.
 */
namespace Osprey.Common.DataContracts
{
    public enum FirmwareType
    {
        OSKernel = 0,
        LinuxApplication = 1,
        DSP = 2,
        AndroidApplication = 3,
        LinuxRecoveryImage = 4,
        PreProcessor,
        FPGA,
        PDU,
    }
}
