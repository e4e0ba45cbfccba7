/*
 * Static, writable factors used to weight device specs into a performance score; changing any
 * field at runtime affects every later reader, including the console breakdown command.
 */
namespace com.elroria.deviceInfo.performanceWeights
{
    public class DevicePerformanceWeights
    {
        //gpu memory size
        public static float GPUMemoryWeight = 0.3f;
         //cpu memory size
        public static float CPUMemoryWeight = 0.3f;
        //processor count
        public static float CPUProcessorCountWeight = 50.0f;
        //screen Resolution. 
        public static float ResolutionWeight = 0.0000005f;
        public static float MultithreadedScore = 50.0f;
        public static float CPU64BitScore = 200.0f;
        public static float AppleWeight = 2;
        public static float FinalMultiplier = 0.02f;
    }
}
