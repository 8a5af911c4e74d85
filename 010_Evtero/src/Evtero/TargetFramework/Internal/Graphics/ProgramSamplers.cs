/*
 * Fixed sampler slot numbers from 0 to 7: the main texture at 0, the mask at 1, the U, V and A
 * planes at 2 to 4, and textures 2 to 4 at slots 5 to 7.
 */
namespace Evtero.Graphics
{
    public static class ProgramSamplers
    {
        public const int Texture1Sampler = 0;
        public const int MaskSampler = 1;
        public const int USampler = 2;
        public const int VSampler = 3;
        public const int ASampler = 4;
        public const int Texture2Sampler = 5;
        public const int Texture3Sampler = 6;
        public const int Texture4Sampler = 7;
    }
}
