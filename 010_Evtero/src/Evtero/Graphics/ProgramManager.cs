/*
 * Caches one program per description. The first request creates the program through the device and
 * stamps the description on it; later equal descriptions get the same instance, and entries are
 * never removed.
 */
using System.Collections.Generic;

namespace Evtero.Graphics
{
    public class ProgramManager
    {
        private readonly IGraphicsDevice _device;
        private readonly Dictionary<ProgramDescription, AbstractProgram> _programs = new Dictionary<ProgramDescription, AbstractProgram>();

        public ProgramManager(IGraphicsDevice device)
        {
            _device = device;
        }

        public IProgram GetResource(ProgramDescription description)
        {
            AbstractProgram program;
            if (!_programs.TryGetValue(description, out program))
            {
                program = _device.CreateProgram(description);
                program.Description = description;
                _programs.Add(description, program);
            }
            return program;
        }
    }
}
